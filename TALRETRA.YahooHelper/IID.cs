namespace TALRETRA.YahooHelper {
    /// <summary>
    /// Anything identified by a symbol ID.
    /// </summary>
    public interface IID {
        string ID { get; }
    }

    /// <summary>
    /// An ID that the downloaders set once they have parsed the answer.
    /// </summary>
    public interface ISettableID {
        void SetID(string id);
    }
}

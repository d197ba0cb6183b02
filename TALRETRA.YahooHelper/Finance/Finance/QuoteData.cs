namespace TALRETRA.YahooHelper.Finance.Finance {
    /// <summary>
    /// A quote as the quotes download gives it: the base data and the security name.
    /// </summary>
    public class QuoteData : QuoteBaseData {

        public string Name { get; set; }
    }
}

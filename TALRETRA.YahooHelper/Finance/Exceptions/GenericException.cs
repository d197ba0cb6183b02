using System;

namespace TALRETRA.YahooHelper.Finance.Exceptions {
    /// <summary>
    /// A failure with no other exception to tell of it.
    /// </summary>
    public class GenericException : Exception {

        public GenericException(object sender, string functionName)
            : base(string.Format("Generic failure in {0} of {1}", functionName, sender == null ? string.Empty : sender.GetType().Name)) {
        }
    }
}

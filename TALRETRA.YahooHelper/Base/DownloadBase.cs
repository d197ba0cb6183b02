using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using TALRETRA.Utilities;

namespace TALRETRA.YahooHelper.Base {
    /// <summary>
    /// Common part of the downloaders: one request, its reading, and the Downloaded event.
    /// </summary>
    public abstract class DownloadBase {

        /// <summary>
        /// Raised after every download attempt; the ConnectionInfo carries the failure, if any.
        /// </summary>
        public event EventHandler<ConnectionInfoEventArg> Downloaded;

        /// <summary>
        /// Downloads the address and reads the answer. A failure of either is recorded in
        /// CallResults, given back in error, and gives null. LoggedFunction names the download
        /// that was called (e.g. QuotesDownload.Download).
        /// </summary>
        protected T Download<T>(string url, Func<byte[], T> read, out Exception error, [CallerMemberName] string function = null) where T : class {
            LoggedFunction.Name = GetType().Name + "." + function;
            T result = null;
            error = null;
            try {
                using (WebClient client = new WebClient())
                    result = read(client.DownloadData(url));
            } catch (Exception ex) {
                error = ex;
                CallResults.Add(ex);
            }
            EventHandler<ConnectionInfoEventArg> handler = Downloaded;
            if (handler != null)
                handler(this, new ConnectionInfoEventArg(new ConnectionInfo(error)));
            return result;
        }

        /// <summary>
        /// The non-empty lines of a text answer.
        /// </summary>
        internal static string[] Lines(byte[] data) {
            return Encoding.UTF8.GetString(data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Splits a CSV line on the commas outside double quotes, and drops the quotes.
        /// </summary>
        internal static string[] SplitCsv(string line) {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            foreach (char c in line) {
                if (c == '"')
                    quoted = !quoted;
                else if (c == ',' && !quoted) {
                    fields.Add(field.ToString());
                    field.Clear();
                } else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}

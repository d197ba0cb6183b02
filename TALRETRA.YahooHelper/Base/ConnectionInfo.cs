using System;

namespace TALRETRA.YahooHelper.Base {
    /// <summary>
    /// Outcome of a download: Exception is null when the connection worked.
    /// </summary>
    public class ConnectionInfo {

        public ConnectionInfo(Exception exception) {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class ConnectionInfoEventArg : EventArgs {

        public ConnectionInfoEventArg(ConnectionInfo connectionInfo) {
            ConnectionInfo = connectionInfo;
        }

        public ConnectionInfo ConnectionInfo { get; private set; }
    }
}

/*
 * Declares one method that takes a list of string arguments and returns a bool.
 */
using System.Collections.Generic;
using System.Security;

namespace TALRETRA.Utilities
{
    [SuppressUnmanagedCodeSecurity]
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}

// Stand-in for System.Data.SqlServerCe.SqlCeConnection of SQL Server Compact 3.5 (not served by
// any registry). Only the members the view model calls; the database engine itself is not here.
using System;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        public SqlCeConnection(string connectionString)
        {
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand();
        }

        public void Open()
        {
            throw SqlCeEngine.RuntimeMissing("open a database");
        }

        public void Dispose()
        {
        }
    }
}

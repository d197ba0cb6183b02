// Stand-in for System.Data.SqlServerCe.SqlCeEngine and RepairOption of SQL Server Compact 3.5
// (not served by any registry). Only the members the view model calls; repairing and compacting a
// database file needs the real engine.
using System;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        RecoverCorruptedRows
    }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string localConnectionString)
        {
        }

        public void Repair(string connectionString, RepairOption options)
        {
            throw RuntimeMissing("repair a database");
        }

        public void Compact(string connectionString)
        {
            throw RuntimeMissing("compact a database");
        }

        public void Dispose()
        {
        }

        internal static NotSupportedException RuntimeMissing(string what)
        {
            return new NotSupportedException("The SQL Server Compact 3.5 runtime is needed to " + what + "; this stand-in has no database engine.");
        }
    }
}

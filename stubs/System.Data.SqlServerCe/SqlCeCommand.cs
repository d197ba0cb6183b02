// Stand-in for System.Data.SqlServerCe.SqlCeCommand and SqlCeParameterCollection of SQL Server
// Compact 3.5 (not served by any registry). Only the members the view model calls; nothing here
// can execute SQL.
using System;
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        internal SqlCeCommand()
        {
            CommandType = CommandType.Text;
            Parameters = new SqlCeParameterCollection();
        }

        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public SqlCeParameterCollection Parameters { get; private set; }

        public object ExecuteScalar()
        {
            throw SqlCeEngine.RuntimeMissing("run SQL");
        }

        public int ExecuteNonQuery()
        {
            throw SqlCeEngine.RuntimeMissing("run SQL");
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Named values of a command, in the order they were added.</summary>
    public sealed class SqlCeParameterCollection : List<KeyValuePair<string, object>>
    {
        public void Add(string parameterName, object value)
        {
            Add(new KeyValuePair<string, object>(parameterName, value));
        }
    }
}

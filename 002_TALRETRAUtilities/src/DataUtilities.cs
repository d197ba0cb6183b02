using System;
using System.Data;

namespace TALRETRA.Utilities
{
	public static class DataUtilities
	{
		/// <summary>
		/// Transposes a table: the first column holds the original column names and each original
		/// row becomes one column. The table name is kept.
		/// </summary>
		public static DataTable FlipDataTable(DataTable table)
		{
			if (table == null) throw new ArgumentNullException("table");
			DataTable flipped = new DataTable(table.TableName);
			flipped.Columns.Add(string.Empty, typeof(string));
			for (int i = 0; i < table.Rows.Count; i++)
				flipped.Columns.Add(i.ToString(System.Globalization.CultureInfo.InvariantCulture), typeof(object));
			foreach (DataColumn column in table.Columns)
			{
				DataRow row = flipped.NewRow();
				row[0] = column.ColumnName;
				for (int i = 0; i < table.Rows.Count; i++)
					row[i + 1] = table.Rows[i][column];
				flipped.Rows.Add(row);
			}
			return flipped;
		}
	}
}

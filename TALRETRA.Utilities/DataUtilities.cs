using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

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

		/// <summary>
		/// One column per public readable property of T holding a simple value (its underlying type
		/// for a nullable one), one row per item; null becomes DBNull. Other properties, such as
		/// references and collections, are left out.
		/// </summary>
		public static DataTable AsDataTable<T>(this IEnumerable<T> items, string tableName)
		{
			if (items == null) throw new ArgumentNullException("items");
			DataTable table = new DataTable(tableName);
			PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsSimpleType(p.PropertyType)).ToArray();
			foreach (PropertyInfo property in properties)
				table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
			foreach (T item in items)
			{
				DataRow row = table.NewRow();
				foreach (PropertyInfo property in properties)
					row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
				table.Rows.Add(row);
			}
			return table;
		}

		private static bool IsSimpleType(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
		}
	}
}

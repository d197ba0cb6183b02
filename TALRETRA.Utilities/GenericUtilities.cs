using System;
using System.Collections.Generic;
using System.Globalization;

namespace TALRETRA.Utilities
{
	public static class GenericUtilities
	{
		/// <summary>
		/// The text as T in the invariant culture; blank or unreadable text gives default(T).
		/// </summary>
		public static T ParseValue<T>(this string value)
		{
			return ParseValue(value, default(T));
		}

		/// <summary>
		/// The text as T in the invariant culture; blank or unreadable text gives defaultValue.
		/// Dates are read round-trip, so a value written with ToString("O") keeps its Kind.
		/// </summary>
		public static T ParseValue<T>(string value, T defaultValue)
		{
			if (string.IsNullOrWhiteSpace(value)) return defaultValue;
			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			try
			{
				if (type == typeof(DateTime))
					return (T)(object)DateTime.Parse(value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				return (T)Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return defaultValue;
			}
			catch (OverflowException)
			{
				return defaultValue;
			}
			catch (InvalidCastException)
			{
				return defaultValue;
			}
		}

		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
				action(item);
		}

		public static void AddRange<T>(this ICollection<T> target, IEnumerable<T> items)
		{
			foreach (T item in items)
				target.Add(item);
		}

		/// <summary>
		/// Keeps the first item of each key, in the source order.
		/// </summary>
		public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			HashSet<TKey> seen = new HashSet<TKey>();
			foreach (T item in source)
			{
				if (seen.Add(keySelector(item)))
					yield return item;
			}
		}

		public static bool IsMultipleOf(this int value, int divisor)
		{
			return value % divisor == 0;
		}
	}
}

using System;

namespace TALRETRA.Utilities
{
	public static class StringUtilities
	{
		/// <summary>
		/// Short date of the current culture, followed by the short time only when the time is not midnight.
		/// </summary>
		public static string DateTimeToString(DateTime value)
		{
			return value.TimeOfDay == TimeSpan.Zero ? value.ToShortDateString() : value.ToShortDateString() + " " + value.ToShortTimeString();
		}

		public static string ToStringEx(this Guid value)
		{
			return value == Guid.Empty ? string.Empty : value.ToString("D").ToUpperInvariant();
		}
	}
}

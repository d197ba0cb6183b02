using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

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

		/// <summary>
		/// The value's text without surrounding blanks; null and DBNull give an empty string, never null.
		/// </summary>
		public static string ToTrimmedString(this object value)
		{
			if (value == null || value is DBNull) return string.Empty;
			return (value.ToString() ?? string.Empty).Trim();
		}

		/// <summary>
		/// Manifest resource of the type's assembly, its name taken relative to the type's namespace.
		/// </summary>
		public static Stream GetInternalResourceStream(Type type, string resourceName)
		{
			if (type == null) throw new ArgumentNullException("type");
			return type.Assembly.GetManifestResourceStream(type, resourceName);
		}

		/// <summary>
		/// Reads an object written by XmlSerializer to a string (so with a utf-16 declaration);
		/// blank or unreadable text gives default(T).
		/// </summary>
		public static T DeSerializeFromXml<T>(this string xml)
		{
			if (string.IsNullOrWhiteSpace(xml)) return default(T);
			try
			{
				using (StringReader reader = new StringReader(xml))
				{
					return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
				}
			}
			catch (InvalidOperationException)
			{
				return default(T);
			}
			catch (XmlException)
			{
				return default(T);
			}
		}

		public static string ToStringEx(this Guid value)
		{
			return value == Guid.Empty ? string.Empty : value.ToString("D").ToUpperInvariant();
		}
	}
}

using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace TALRETRA.Utilities
{
	public static class WMIUtilities
	{
		/// <summary>
		/// A stable id of this computer: a hash of the processor id and the BIOS and board serial
		/// numbers read through WMI, or of the machine name when WMI gives none of them. Never throws.
		/// </summary>
		public static string GetUniqueMachineID()
		{
			string source = GetWmiValue("Win32_Processor", "ProcessorId")
				+ GetWmiValue("Win32_BIOS", "SerialNumber")
				+ GetWmiValue("Win32_BaseBoard", "SerialNumber");
			if (source.Length == 0) source = Environment.MachineName;
			using (SHA256 sha = SHA256.Create())
			{
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(source)), 0, 8);
			}
		}

		/// <summary>
		/// The property of the first instance of the WMI class that has it, trimmed; empty when WMI
		/// fails or has no value.
		/// </summary>
		private static string GetWmiValue(string wmiClass, string property)
		{
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
				{
					foreach (ManagementBaseObject item in searcher.Get())
					{
						string value = item[property].ToTrimmedString();
						if (value.Length > 0) return value;
					}
				}
			}
			catch (Exception)
			{
			}
			return string.Empty;
		}
	}
}

using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TALRETRA.Utilities
{
	public static class InteropUtilities
	{
		/// <summary>
		/// The assembly's [assembly: Guid] as text; without one, the assembly's simple name, and
		/// without an assembly an empty string. Never throws.
		/// </summary>
		public static string GetAssemblyGuidEx(Assembly assembly)
		{
			try
			{
				if (assembly == null) return string.Empty;
				GuidAttribute attribute = (GuidAttribute)Attribute.GetCustomAttribute(assembly, typeof(GuidAttribute));
				return attribute != null ? attribute.Value : assembly.GetName().Name;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}

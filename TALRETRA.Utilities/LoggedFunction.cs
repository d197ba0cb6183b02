namespace TALRETRA.Utilities
{
	/// <summary>
	/// Name of the library function last called for the application (set by that function), so a
	/// failure the call reports without an exception can still be named.
	/// </summary>
	public static class LoggedFunction
	{
		private static string _name = string.Empty;

		public static string Name
		{
			get { return _name; }
			set { _name = value ?? string.Empty; }
		}
	}
}

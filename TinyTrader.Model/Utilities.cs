/*
 * Hands out two embedded files, a database template and a report definition, as streams looked up
 * through StringUtilities with this type and a resource name.
 */
using TALRETRA.Utilities;

namespace TinyTrader.Model
	{
	public class Utilities
		{
		public static System.IO.Stream DatabaseTemplateStream
			{
			get
				{
				return StringUtilities.GetInternalResourceStream(typeof(Utilities), "DatabaseTemplates.TinyTrader.sdf");
				} //get
			}//prop DatabaseTemplateStream

		public static System.IO.Stream ReportPortfolio1Stream
			{
			get
				{
				// The lookup runs again on every read of the property, as with the template above,
				// because nothing here keeps the result.
				return StringUtilities.GetInternalResourceStream(typeof(Utilities), "Reports.ReportPortfolio1.rdlc");
				} //get
			}//prop ReportPortfolio1Stream
		}//class Utilities
	}//ns

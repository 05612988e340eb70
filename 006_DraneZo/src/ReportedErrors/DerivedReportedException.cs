/*
 * ReportedException subtype built from a message alone, leaving the location fields unset.
 */
namespace ReportedErrors
{
	internal class DerivedReportedException : ReportedException
	{
		public DerivedReportedException(string message)
			: base(message)
		{
		}
	}
}

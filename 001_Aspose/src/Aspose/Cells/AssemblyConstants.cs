/*
 * Holds compile-time identity strings for the assembly: company, title and product names, an
 * evaluation marker, and the release date and version.
 */
namespace Aspose.Cells
{
	internal class AssemblyConstants
	{
		internal const string Company = "Aspose Pty Ltd";
		internal const string Title = "Aspose.Cells for .NET Standard";
		internal const string Product = "Aspose.Cells for Python via .NET";
        internal const string EvalMarker = "Aspose.Cells for Python via .NET";
        internal const string ReleaseDate = "2025.05.09";
        internal const string ReleaseVersion = "25.5";

		protected AssemblyConstants()
		{
		}
	}
}

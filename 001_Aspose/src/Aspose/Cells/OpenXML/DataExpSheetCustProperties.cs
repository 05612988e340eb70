/*
 * Holds a sheet custom property's name and relationship id.
 */
using Aspose.Cells.Rels;

namespace Aspose.Cells.OpenXML
{
	internal class DataExpSheetCustProperties
	{
		internal string Name;

		internal string Rid;
	}
}

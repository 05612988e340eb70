/*
 * Holds an import entry name and an export relationship id as strings.
 */
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
	internal class DataKeepRelInfo
	{
        internal string ImpEntryName = null;
        internal string ExpRId = null;
	}
}

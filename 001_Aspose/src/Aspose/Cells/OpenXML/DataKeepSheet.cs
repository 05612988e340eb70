/*
 * Holds a sheet flag, a string and two lists that are created empty with each instance, so callers
 * can add to them without null checks.
 */
using Aspose.Cells;

using System.Collections;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepSheet
	{
        internal bool NoRid = false;
        internal string SheetPrPublishedString = null;
        internal ArrayList KeepRootAttrList = new ArrayList();

        internal ArrayList AlternativeChoiceList = new ArrayList();

        internal DataKeepSheet()
        {
        }
	}
}

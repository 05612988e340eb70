/*
 * Holds one text run: its font data, its text and a type string.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
	internal class DataRichText
	{
        internal DataFont FontInfo;
        internal string Text;
        internal string Type;

	}
}

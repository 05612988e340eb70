/*
 * Registers a string entry's text in the workbook string table and maps key1 to the resulting
 * RefString in strMap, where SetValue looks up type-3 cells.
 */
using System;
using Aspose.Cells.Numbers13;

namespace Aspose.Cells.Numbers13;

internal class TSTStringTableDataEntry : TSTTableDataEntry
{
	internal override void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
	{
		if (this.str != null)
		{
            // U+2028, the Unicode line separator, becomes a line feed (character 10).
            this.str = this.str.Replace((char)0x2028, (char)10);
		}
		RefString refString = numbersData._workbook.Worksheets.StringTable.AddString(this.str);
		tableModelArchive.strMap.Add(key1, refString);
	}
}

/*
 * Holds a sheet reference string, its split parts and the resolved worksheet; Index starts at -1
 * and SheetName is left unset.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class SheetReference
{
	internal string Reference;

	internal string SheetName;

	internal int Index;

	internal string[] Parts;

	internal Worksheet Sheet;

	internal SheetReference(string reference, string[] parts, Worksheet sheet)
	{
		Reference = reference;
		Index = -1;
		Parts = parts;
		Sheet = sheet;
	}
}

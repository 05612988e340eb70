/*
 * Holds either a defined name or a formula record, with the other left null; Index starts at zero.
 */
using Aspose.Cells;

internal sealed class DefinedNameEntry
{
	internal Name DefinedName;

	internal CellFormulaRecord FormulaRecord;

	internal int Index;

	internal DefinedNameEntry(Name name)
	{
		DefinedName = name;
	}

	internal DefinedNameEntry(CellFormulaRecord formulaRecord)
	{
		FormulaRecord = formulaRecord;
	}
}

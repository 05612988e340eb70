/*
 * A PtgTokenReader with fixed base flags that matches no cell, only sheet index 255, and only
 * names for which FormulaValue.uvs returns null.
 */
using Aspose.Cells;

sealed internal class WorkbookStream : PtgTokenReader
{
	internal WorkbookStream(Workbook workbook, bool flag)
		: base(workbook, flag, true, false, true)
	{
	}

	private WorkbookStream(WorkbookStream other)
		: base(other)
	{
	}

	/// <summary>
	/// Clones through the private copy constructor, so the copy keeps this type.
	/// </summary>
	internal override PtgTokenReader CloneReader()
	{
		return new WorkbookStream(this);
	}

	protected override bool MatchCell(int value)
	{
		return false;
	}

	protected override bool MatchSheet(int index)
	{
		return index == 255;
	}

	protected override bool MatchName(string name)
	{
		return FormulaValue.uvs(name) == null;
	}
}

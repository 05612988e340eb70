/*
 * Holds an index and two strings, with helpers to copy and compare them. Index starts at -1.
 */
using Aspose.Cells;

internal sealed class SheetReference2
{
	internal int Index;

	internal string Text;

	internal string Scope;

	internal SheetReference2()
	{
		Index = -1;
	}

	internal void CopyFrom(SheetReference2 src, CopyOptions copier)
	{
		Index = src.Index;
		Text = src.Text;
		Scope = src.Scope;
	}

	internal void CopyWithIndex(SheetReference2 src, int pastedSheetIdx)
	{
		// Copies the strings but takes the index from the argument rather than from src.
		Index = pastedSheetIdx;
		Text = src.Text;
		Scope = src.Scope;
	}

	internal bool IsSameAs(SheetReference2 src)
	{
		return Index == src.Index && Text == src.Text && Scope == src.Scope;
	}

	internal bool MatchesIndex(SheetReference2 src, int fileSheetIdx)
	{
		// Compares this Index with fileSheetIdx instead of with src.Index.
		return Index == fileSheetIdx && Text == src.Text && Scope == src.Scope;
	}
}

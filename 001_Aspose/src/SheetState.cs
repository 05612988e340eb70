/*
 * Per-sheet working state: a start index, a current index that begins equal to it, and lists of
 * areas, equation shapes and hyperlinks. TakeRange and TakeLinkAt consume their lists as columns
 * advance, removing items so that later calls see only what is left.
 */
using System.Collections.Generic;

internal sealed class SheetState
{
	internal List<CellAreaHolder> Areas;

	[FieldFlag]
	private iyz owner;

	[FieldFlag]
	private fpw settings;

	internal int StartIndex;

	internal int CurrentIndex;

	internal List<EquationShape> Shapes;

	internal List<Aspose.Cells.Hyperlink> Hyperlinks;

	public SheetState(iyz owner, int startIndex, fpw settings)
	{
		this.owner = owner;
		StartIndex = startIndex;
		this.settings = settings;
		CurrentIndex = startIndex;
	}

	/// <summary>
	/// Removes and returns shapes whose column is in [startColumn, startColumn + count): start 3
	/// and count 2 take columns 3 and 4. Gives null when no list exists, and an empty list when
	/// nothing matches.
	/// </summary>
	internal List<EquationShape> TakeRange(int startColumn, int count)
	{
		if (Shapes == null)
		{
			return null;
		}
		List<EquationShape> result = new List<EquationShape>();
		List<EquationShape> shapes = Shapes;
		for (int i = 0; i < shapes.Count; i++)
		{
			EquationShape shape = shapes[i];
			if (shape.GetColumn() >= startColumn && shape.GetColumn() < startColumn + count)
			{
				result.Add(shape);
				// Stepping i back after removal keeps the next shape from being skipped.
				shapes.RemoveAt(i--);
			}
		}
		return result;
	}

	/// <summary>
	/// Links ending before the column are removed, and the scan stops at the first link starting
	/// after it, so links are expected in start-column order; the last link containing the column
	/// is returned, and an emptied list becomes null.
	/// </summary>
	internal Aspose.Cells.Hyperlink TakeLinkAt(int column)
	{
		if (Hyperlinks == null)
		{
			return null;
		}
		Aspose.Cells.Hyperlink result = null;
		for (int i = 0; i < Hyperlinks.Count; i++)
		{
			Aspose.Cells.Hyperlink hyperlink = Hyperlinks[i];
			Aspose.Cells.CellArea area = hyperlink.Area;
			if (column < area.StartColumn)
			{
				break;
			}
			if (column > area.EndColumn)
			{
				Hyperlinks.RemoveAt(i--);
			}
			else
			{
				result = hyperlink;
			}
		}
		if (Hyperlinks.Count == 0)
		{
			Hyperlinks = null;
		}
		return result;
	}
}

using System.Drawing;

internal abstract class PrecedenceAware : ExtentAwareNode
{
	private int precedence;

	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
		precedence = context.GetValue(PropertyId.PR_PRECEDENCE).GetCount();
	}

	public int GetPrecedence()
	{
		return precedence;
	}

	/// <summary>
	/// RectangleF is a struct passed by value, so changes here reach only the local copy of bounds.
	/// </summary>
	protected void AdjustBoundsForDecorations(RectangleF bounds, Alignment alignment, Argument2 argument)
	{
		int offset = 0;
		CellBoundsRenderer cellBounds = (CellBoundsRenderer)GetChild(61);
		if (cellBounds != null)
		{
			offset = ((ITimingValues)cellBounds.GetExtent()).GetSlot(argument);
			float width = bounds.Width;
			// X moves by the first offset while Width keeps its value.
			bounds.X += offset;
			bounds.Width = width;
		}
		TableCellLayout cellLayout = (TableCellLayout)GetChild(59);
		if (cellLayout != null)
		{
			offset += ((ITimingValues)cellLayout.GetExtent()).GetSlot(argument);
		}
		// A zero or negative total leaves the size unchanged.
		if (offset <= 0)
		{
			return;
		}
		// Middle or center alignment shrinks the width; any other alignment shrinks the height.
		if (alignment == Alignment.Middle || alignment == Alignment.Center)
		{
			bounds.Width -= offset;
		}
		else
		{
			bounds.Height -= offset;
		}
	}
}

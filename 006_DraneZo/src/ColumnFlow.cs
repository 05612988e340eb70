internal sealed class ColumnFlow : IGeometryValues
{
	private readonly IStyleProvider2 styleProvider;
	private System.Drawing.RectangleF area = new System.Drawing.RectangleF();
	private FlowBox[] boxes;
	private int currentColumn;

	public ColumnFlow(IStyleProvider2 proc)
	{
		styleProvider = proc;
	}

	public void ArrangeColumns(StyleSet2 fr, System.Drawing.RectangleF r)
	{
		area = fr.GetResources().Transform(r);

		// A scale of 0 is treated as a single column.
		int columns = fr.GetScale();
		if (columns == 0)
			columns = 1;
		double gap = fr.GetDepth();
		// Example: width 500, 3 columns, gap 10 gives (500 - 20) / 3 = 160. Columns then start at
		// X, X+170 and X+340.
		double colWidth = (area.Width - gap * (columns - 1)) / columns;
		boxes = new FlowBox[columns];
		for (int i = 0; i < columns; i++)
		{
			FlowBox child = new FlowBox();
			child.SetWidth(area.Height);
			child.SetHeight(colWidth);
			child.SetLeft(area.X + (colWidth + gap) * i);
			child.SetMaxY(area.Y);
			boxes[i] = child;
		}
	}

	/// <exclude/>
	public void Flow(IStrokeStyle msg, IMeasurer args)
	{
		// Does nothing when no current column is available.
		if (GetCurrentColumn() == null)
			return;

		GetCurrentColumn().ApplyTransform(msg, args);
		// A dashed stroke with a later column left copies state into the current column and moves
		// on. The stroke is then retried in the next column. Recursion depth is bounded by the
		// column count.
		if (msg.IsDashed() && currentColumn < boxes.Length - 1)
		{
			GetCurrentColumn().CopyFrom(msg);
			++currentColumn;
			Flow(msg, args);
		}
	}

	/// <exclude/>
	public double MaxRensaViotent()
	{
		// Starts from 0, so the result is never negative.
		double maxH = 0;
		foreach (FlowBox child in boxes)
			if (maxH < child.GetArea())
				maxH = child.GetArea();
		return maxH;
	}

	/// <exclude/>
	public double FirstColumnX()
	{
		// Requires ArrangeColumns to have run. It always creates at least one column.
		return boxes[0].GetLeft();
	}

	/// <exclude/>
	public double FirstColumnY()
	{
		return boxes[0].GetTop();
	}

	/// <exclude/>
	public void SetCurrentMargin(double w)
	{
		if (GetCurrentColumn() == null)
			return;
		GetCurrentColumn().SetMinX(w);
	}

	/// <exclude/>
	public void SetCurrentPadding(double d)
	{
		if (GetCurrentColumn() == null)
			return;
		GetCurrentColumn().SetMinY(d);
	}

	/// <exclude/>
	public FlowBox[] GetColumns()
	{return boxes;}

	/// <exclude/>
	private FlowBox GetCurrentColumn()
	{
		if (currentColumn >= boxes.Length)
			return null;
		return boxes[currentColumn];
	}
}

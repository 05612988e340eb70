/*
 * Reads a short fixed-layout record from a byte buffer. It either renders the record as text or
 * applies it to a shape's geometry. The byte at offset+3 picks the geometry slot, offset+4 holds
 * the value and offset+1 the sub-index.
 */
using Aspose.Diagram;

internal sealed class ColumnRecord : RecordBase
{
	private ShapeTextResolver textResolver;

	private int column;

	private int value;

	private int index;

	public ColumnRecord(byte[] buffer, int offset, ShapeTextResolver resolver) : base(6)

	{
		textResolver = resolver;
		column = buffer[offset + 3];
		value = buffer[offset + 4];
		index = buffer[offset + 1];
	}

	public override string FormatText(params string[] args)
	{
		// Column bytes start at 10, so column 10 prints as 1 and column 12 as 3.
		int number = column - 10 + 1;
		string text = string.Empty;
		if (index == 0)
		{
			text = DiagramValueConverter.FormatAlignCode(value);
		}
		else
		{
			text = textResolver.LookupText(10, value);
		}
		return string.Format(StringTable.GetString2(-231466192), number, text, (index == 0) ? (string.Empty) : (index.ToString()));
	}

	public override void WriteTo(LayoutMetrics2 metrics)
	{
		WriteToIndex(-1, metrics);
	}

	public override void WriteToIndex(int shapeIndex, LayoutMetrics2 metrics)
	{
		Shape shape = textResolver.GetShape(shapeIndex);
		if (shape != null)
		{
			int geomIndex = column - 10;
			if (shape.afpg().Count > geomIndex)
			{
				Geom geom = shape.afpg()[geomIndex];
				// Index 0 targets the geometry itself; any other index n targets its coordinate
				// entry n-1.
				if (index == 0)
				{
					metrics.SetBottom(value);
					geom.adwh((LayoutMetrics2) metrics.Clone());
				}
				else
				{
					metrics.SetBottom(value);
					geom.CoordinateCol[index - 1].addu((LayoutMetrics2) metrics.Clone());
				}
			}
		}
	}
}

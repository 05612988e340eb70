/*
 * Labeled element that stores an index and a point. The base is given i.sxl().GetItem(e) for that
 * index. GetDisplayName puts that item and the formatted point inside square brackets, with
 * string-table separators between them.
 */
using System;
using System.Drawing;
using System.Text;

internal sealed class IndexedPoint : LabeledElement
{
	private int index;

	private PointF position;

	private ListSection listSection;

	internal IndexedPoint(int e, PointF f, BlockContext i) : base(i.sxl().GetItem(e), f, i)
	{
		this.index = e;
		this.position = f;
	}

	internal override string GetDisplayName()
	{
		StringBuilder stringBuilder = new StringBuilder(32);
		stringBuilder.Append('[');
		// The item is looked up again with the current index. Changing Index after construction
		// therefore changes the display name, but not the item the base received.
		stringBuilder.Append(this.sheet.sxl().GetItem(this.Index()));
		stringBuilder.Append(StringTable.GetString2(-231355204));
		BinaryWriterBase.mos(this.position, stringBuilder);
		stringBuilder.Append(StringTable.GetString2(-231355215));
		return stringBuilder.ToString();
	}

	internal int Index()
	{
		return this.index;
	}

	internal void Index(int e)
	{
		this.index = e;
	}

	internal PointF Position()
	{
		return this.position;
	}

	internal void Position(PointF e)
	{
		this.position = e;
	}
}

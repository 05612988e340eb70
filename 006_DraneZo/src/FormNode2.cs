/*
 * Collects ChangeEvent elements and turns them into one markup string in which each element is
 * anchored from a start cell to an end cell. AddElement appends each element to both Items and the
 * RowBuffer. ReadText walks Items against the Columns list and the rows of each band's segment to
 * find the start cell and its offsets, then the end cell and its remainders. The built string is
 * cached in Text, so the first ReadText call fixes the result. SetField, GetField and InvokeMethod
 * map integer keys onto these fields and methods for dynamic access.
 */
using System;
using System.Text;

internal sealed class FormNode2 : StringHolder
{
	/// <summary>
	/// Width of each extra column unit once an element runs past the last entry of Columns. For
	/// example, a 150-wide element with no columns left covers floor(150/64) = 2 units, with 22
	/// left as the remainder.
	/// </summary>
	public static int UnitSize = 64;

	/// <summary>
	/// Receives every element passed to AddElement alongside Items. It is created fresh in
	/// InitializeRenderer and can be replaced through SetField.
	/// </summary>
	public RowBuffer Buffer;

	/// <summary>
	/// Elements in insertion order. Every entry must be a ChangeEvent, because ReadText casts each
	/// one.
	/// </summary>
	public ElementList3<object> Items;

	/// <summary>
	/// Column boxes indexed by column number. ReadText reads the Width of the band's group entry
	/// and of every column from the band's ordinal onward.
	/// </summary>
	public ElementList3<object> Columns;

	public FormNode2(ElementList3<object> columns) : base(default(BaseArgs))
	{
		InitializeRenderer(this, columns);
	}

	/// <summary>
	/// Clears the cached text first so that ReadText rebuilds it. It then creates empty element
	/// storage and stores the caller's column list by reference.
	/// </summary>
	protected static void InitializeRenderer(FormNode2 node, ElementList3<object> columns)
	{
		StringHolder.ClearText(node);
		node.Buffer = new RowBuffer();
		node.Items = new ElementList3<object>();
		node.Columns = columns;
	}

	/// <summary>
	/// Multiplies by 100000 before rounding, so a crop fraction of 0.25 becomes 25000.
	/// </summary>
	public static int ToScaledInt(double value)
	{
		return Equality.Round(value * 100000d);
	}

	public ElementList3<object> GetItems()
	{
		return Items;
	}

	/// <summary>
	/// Both stores must receive the element, since ReadText iterates only Items.
	/// </summary>
	public void AddElement(ChangeEvent element)
	{
		Items.Add(element);
		Buffer.AddElement(element);
	}

	/// <summary>
	/// Builds the anchor markup for every element, pinning it to its column and row cell.
	/// </summary>
	public override string ReadText(DocumentModel3 model)
	{
		// Once built, the string is returned as is; later AddElement calls and field replacements
		// do not clear Text.
		if (Text != null)
		{
			return Text;
		}

		StringBuilder builder = new StringBuilder(StringTable5.Lookup(-843946560));
		builder.Append(ObjectFormatter.Format(
			ValueConverter2.Concat(
				ValueConverter2.Concat(
					ValueConverter2.Concat(
						ValueConverter2.Concat(
							ValueConverter2.Concat(
								ValueConverter2.Concat(
									ValueConverter2.Concat(
										ValueConverter2.Concat(StringTable5.Lookup(-843936337), StringTable5.Lookup(-843942814)),
										StringTable5.Lookup(-843715038)),
									StringTable5.Lookup(-845107458)),
								StringTable5.Lookup(-843936189)),
							StringTable5.Lookup(-844728615)),
						StringTable5.Lookup(-843936175)),
					StringTable5.Lookup(-845107654)),
				StringTable5.Lookup(-844754352))));

		// Each pass writes one complete anchor: a start cell, an end cell, the element id,
		// optional crop values and flip attributes.
		int index = 0;
		ElementList3<object> items = Items;
		while (index < items.Count)
		{
			ChangeEvent element = (ChangeEvent)items[index];
			index++;
			PriceBand band = element.Range.Info;
			builder.Append(StringTable5.Lookup(-843936147));
			double left = band.Left;
			double top = band.Top;
			// Snaps the left edge to one past the left bound, but only when the distance from the
			// bound plus the element width fits within the group column width plus 1. Example:
			// bound 100, band.Left 110, width 40, column 60 gives 10 + 40 = 50 <= 61, so left
			// becomes 101.
			if (band.HasLeftBound())
			{
				if (band.Left - band.LeftBound.lowerBound + element.GetWidth() <= ((BoundingBox5)Columns[band.Group]).Width + 1d)
				{
					left = band.LeftBound.lowerBound + 1d;
				}
			}

			// Likewise moves the top to one before the left label position, when the label's
			// distance below the band top plus the element height stays under the binding height
			// plus 1.
			if (band.HasLeftLabel() && band.LeftLabel.position - band.Top + element.GetHeight() < band.GetBinding().GetHeight() + 1d)
			{
				top = band.LeftLabel.position - 1d;
			}

			// Example: element.Left 120 with left 101 gives a column offset of 19.
			double columnOffset = element.Left - left;
			double rowOffset = top - element.Top;
			// A negative value on either axis resets both offsets, pinning the element to the cell
			// corner.
			if (columnOffset < 0d || rowOffset < 0d)
			{
				columnOffset = 0d;
				rowOffset = 0d;
			}

			// Start cell: the column is band.Ordinal and the row is RowNumber - 1, which treats
			// RowNumber as 1-based. Each is followed by its offset converted with
			// DoubleComparer.ToEmu.
			builder.Append(StringTable5.Lookup(-843936238));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936223), ValueConverter2.ToText(band.Ordinal)), StringTable5.Lookup(-843936207))));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936064), ValueConverter2.ToText(DoubleComparer.ToEmu(columnOffset))), StringTable5.Lookup(-843936035))));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936023), ValueConverter2.ToText(band.GetBinding().RowNumber - 1)), StringTable5.Lookup(-843936007))));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936120), ValueConverter2.ToText(DoubleComparer.ToEmu(rowOffset))), StringTable5.Lookup(-843936091))));
			builder.Append(StringTable5.Lookup(-843936079));

			// Adds whole columns while their total still fits within the element width plus the
			// column offset, then stops at the first column that does not fit. Example: width 150,
			// offset 0, widths 64, 64, 100 gives column = ordinal + 2, covered 128 and remainder
			// ToEmu(22).
			int column = band.Ordinal;
			double coveredWidth = 0d;
			int columnRemainder = 0;
			int columnIndex = band.Ordinal;
			int columnCount = Columns.Count;
			while (columnIndex < columnCount)
			{
				int current = columnIndex++;
				if (coveredWidth + ((BoundingBox5)Columns[current]).Width <= element.GetWidth() + columnOffset)
				{
					column++;
					coveredWidth += ((BoundingBox5)Columns[current]).Width;
				}
				else
				{
					columnRemainder = DoubleComparer.ToEmu(element.GetWidth() - coveredWidth);
					break;
				}
			}

			// A remainder still at 0 here means the walk ran out of columns before covering the
			// width. The rest is then spread over UnitSize-wide units, with the leftover becoming
			// the remainder.
			if (coveredWidth < element.GetWidth() && columnRemainder == 0)
			{
				column += (int)Math.Floor((element.GetWidth() - coveredWidth) / UnitSize);
				coveredWidth += (int)Math.Floor((element.GetWidth() - coveredWidth) / UnitSize) * UnitSize;
				columnRemainder = DoubleComparer.ToEmu(element.GetWidth() - coveredWidth);
			}

			// Same walk over the segment's voices, using ComputeExtent as the row height. There is
			// no unit fallback, so running out of rows leaves the row equal to the row count and
			// the remainder at 0.
			LayoutSegment segment = band.GetBinding().Segment;
			double coveredHeight = 0d;
			int row = band.GetBinding().RowNumber - 1;
			int rowRemainder = 0;
			int rowIndex = band.GetBinding().RowNumber - 1;
			int rowCount = segment.Voices.Count;
			while (rowIndex < rowCount)
			{
				int current = rowIndex++;
				if (coveredHeight + ((BindingInfo)segment.Voices[current]).ComputeExtent() <= element.GetHeight() + rowOffset)
				{
					row++;
					coveredHeight += ((BindingInfo)segment.Voices[current]).ComputeExtent();
				}
				else
				{
					rowRemainder = DoubleComparer.ToEmu(element.GetHeight() - coveredHeight);
					break;
				}
			}

			// The end remainders were measured from the width and height alone, so the start
			// offsets are added to place the end on the same origin.
			columnRemainder += DoubleComparer.ToEmu(columnOffset);
			rowRemainder += DoubleComparer.ToEmu(rowOffset);
			builder.Append(StringTable5.Lookup(-843935921));
			// End cell, written in the same order as the start cell: column, column remainder,
			// row, row remainder.
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936223), ValueConverter2.ToText(column)), StringTable5.Lookup(-843936207))));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936064), ValueConverter2.ToText(columnRemainder)), StringTable5.Lookup(-843936035))));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936023), ValueConverter2.ToText(row)), StringTable5.Lookup(-843936007))));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936120), ValueConverter2.ToText(rowRemainder)), StringTable5.Lookup(-843936091))));
			builder.Append(StringTable5.Lookup(-843935920));
			builder.Append(StringTable5.Lookup(-843935904));
			builder.Append(StringTable5.Lookup(-843935888));
			// element.Id is written here and again a few lines below.
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843935988), ValueConverter2.ToText(element.Id)), StringTable5.Lookup(-843720722))));
			builder.Append(StringTable5.Lookup(-843935947));
			builder.Append(StringTable5.Lookup(-843935808));
			builder.Append(StringTable5.Lookup(-843935767));
			builder.Append(StringTable5.Lookup(-843935869));
			builder.Append(StringTable5.Lookup(-843935842));
			builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843961121), ValueConverter2.ToText(element.Id)), StringTable5.Lookup(-844754352))));
			builder.Append(StringTable5.Lookup(-843936686));
			builder.Append(StringTable5.Lookup(-843936389));
			builder.Append(StringTable5.Lookup(-843935831));
			// Crop values are written only when at least one side is nonzero, in the order left,
			// top, right, bottom, each scaled by ToScaledInt.
			if (element.CropTop != 0d || element.CropRight != 0d || element.CropBottom != 0d || element.CropLeft != 0d)
			{
				builder.Append(ObjectFormatter.Format(
					ValueConverter2.Concat(
						ValueConverter2.Concat(
							ValueConverter2.Concat(
								ValueConverter2.Concat(
									ValueConverter2.Concat(
										ValueConverter2.Concat(
											ValueConverter2.Concat(
												ValueConverter2.Concat(StringTable5.Lookup(-843961100), ValueConverter2.ToText(ToScaledInt(element.CropLeft))),
												StringTable5.Lookup(-843961201)),
											ValueConverter2.ToText(ToScaledInt(element.CropTop))),
										StringTable5.Lookup(-843961197)),
									ValueConverter2.ToText(ToScaledInt(element.CropRight))),
								StringTable5.Lookup(-843961177)),
							ValueConverter2.ToText(ToScaledInt(element.CropBottom))),
						StringTable5.Lookup(-843720722))));
			}

			builder.Append(StringTable5.Lookup(-843935815));
			builder.Append(StringTable5.Lookup(-843937705));
			builder.Append(StringTable5.Lookup(-843937693));
			builder.Append(StringTable5.Lookup(-843937680));
			builder.Append(StringTable5.Lookup(-843937782));
			// A negative scale on an axis adds that axis's flip text; otherwise an empty string is
			// appended and the tag is unchanged.
			string horizontalFlip = string.Empty;
			if (element.ScaleX < 0d)
			{
				horizontalFlip = StringTable5.Lookup(-843961077);
			}

			string verticalFlip = string.Empty;
			if (element.ScaleY < 0d)
			{
				verticalFlip = StringTable5.Lookup(-843961062);
			}

			builder.Append(StringTable5.Lookup(-843960967));
			builder.Append(ObjectFormatter.Format(horizontalFlip));
			builder.Append(ObjectFormatter.Format(verticalFlip));
			builder.Append('>');
			builder.Append(StringTable5.Lookup(-843960851));
			builder.Append(StringTable5.Lookup(-843937767));
			builder.Append(StringTable5.Lookup(-843937734));
			builder.Append(StringTable5.Lookup(-843937591));
			builder.Append(StringTable5.Lookup(-843937563));
			builder.Append(StringTable5.Lookup(-843937549));
			builder.Append(StringTable5.Lookup(-843937662));
			builder.Append(StringTable5.Lookup(-843937638));
		}

		// Closing text follows all elements. With no items, the result is just the header, the
		// preamble and this closing.
		builder.Append(StringTable5.Lookup(-843937601));
		Text = builder.ToString();
		return Text;
	}

	/// <summary>
	/// Known keys replace Buffer, Columns or Items, and list values are first unwrapped from
	/// IAttributeMap2. Other keys fall through to the base class.
	/// </summary>
	public override object SetField(string name, int key, object value, bool notify)
	{
		switch (key)
		{
			case 564864270:
				Buffer = (RowBuffer)value;
				return value;
			case 1935256797:
				Columns = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
				return value;
			case 2123518136:
				Items = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
				return value;
		}

		return base.SetField(name, key, value, notify);
	}

	/// <summary>
	/// Field keys return the stored object. The three method keys, which match those in
	/// InvokeMethod, return a new PropertyAccessor bound to this node and that key.
	/// </summary>
	public override object GetField(string name, int key, bool create, bool cache, bool strict)
	{
		switch (key)
		{
			case 564864270:
				return Buffer;
			case 649581134:
				return new PropertyAccessor(this, StringTable5.Lookup(-843714677), 649581134);
			case 918963578:
				return new PropertyAccessor(this, StringTable5.Lookup(-843739483), 918963578);
			case 2062080494:
				return new PropertyAccessor(this, StringTable5.Lookup(-843725026), 2062080494);
			case 1935256797:
				return Columns;
			case 2123518136:
				return Items;
		}

		return base.GetField(name, key, create, cache, strict);
	}

	/// <summary>
	/// One key calls AddElement with arguments[0] cast to ChangeEvent, another returns Items, and
	/// the third dispatches dynamically by name.
	/// </summary>
	public override object InvokeMethod(string name, int key, object[] arguments)
	{
		switch (key)
		{
			case 649581134:
				return ValueConverter2.InvokeDynamic(this, name, arguments);
			case 918963578:
				AddElement((ChangeEvent)arguments[0]);
				return null;
			case 2062080494:
				return GetItems();
		}

		return base.InvokeMethod(name, key, arguments);
	}

	/// <summary>
	/// Adds this class's three names before the base class adds its own.
	/// </summary>
	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844954334));
		names.Add(StringTable5.Lookup(-845004744));
		names.Add(StringTable5.Lookup(-843937459));
		base.ListProperties(names);
	}
}

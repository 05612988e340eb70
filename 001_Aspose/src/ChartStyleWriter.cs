/*
 * Builds nested ChildRecordSet trees from style data and fixed values and appends them to a
 * ChartBook. Each Build method looks up a definition in FormulaRecordReader2.Catalog, adds typed
 * values and child sets, and sets the token. Each child's Size is computed before the child is
 * added to its parent. The Write methods emit a record header through ChartFactory, append the
 * built tree and, in some cases, flush. ApplyDefaultStyle stores the target book in the static
 * currentBatch, which WriteCellFormat, WriteColorFormat and WriteTextFormat then write to, so it
 * must be called before them.
 */
using System.Drawing;

#pragma warning disable 1591 // remove XML header warning
internal sealed class ChartStyleWriter
{
	internal static long PendingCount;

	internal static long CompletedCount;

	/// <summary>
	/// Static, so every instance shares it. It is set only by ApplyDefaultStyle and read by
	/// WriteCellFormat, WriteColorFormat and WriteTextFormat, which append to whichever book was
	/// stored last.
	/// </summary>
	internal static ChartBook currentBatch = null;

	internal static readonly long[] BorderLineIds = new long[] { 904203L, 904204L };

	internal static readonly long[] FontIds = new long[] { 904206L, 904211L };

	internal static readonly long[] FillIds = new long[] { 904213L, 904242L };

	internal static long LastStyleId = 0L;

	public ChartStyleWriter()
	{
	}

	/// <summary>
	/// Stores c as the target for later Write calls, then appends an id record for e tagged 1 and
	/// flushes the book.
	/// </summary>
	internal void ApplyDefaultStyle(ChartBook c, long e)
	{
		currentBatch = c;
		ChildRecordSet val = ChartFactory.NewIdRecord(e, 1);
		ChartBook.Append(c, StringTable.Get(-301279351), StringTable.Get(-301279351), (ChildNode)val, 0);
		ChartBook.Flush(c);
	}

	/// <summary>
	/// Looks up the definition by a fixed prefix joined to c, so c must complete the name of an
	/// existing catalog entry. e and g become id records tagged 1 and 2, in that order, and the
	/// token kind is 5.
	/// </summary>
	internal ChildRecordSet BuildNamedFormat(string c, long e, long g)
	{
		ChildRecordSet result = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301356944) + c]);
		ChildRecordSet val = ChartFactory.NewIdRecord(e, 1);
		ChildRecordSet val2 = ChartFactory.NewIdRecord(g, 2);
		result.Children.Add((ChildNode)val);
		result.Children.Add((ChildNode)val2);
		result.Token.Payload = FormatCode.Typed;
		result.Token.Kind = 5;
		// Size is taken only after the token, values and children are all set.
		result.Size = result.ComputeSize();
		return result;
	}

	/// <summary>
	/// Wraps one color record for c, tagged 1, in a set with token kind 46. BuildCellFormat adds it
	/// for a font color that differs from the workbook default.
	/// </summary>
	internal ChildRecordSet BuildColorFormat(Color c)
	{
		ChildRecordSet result = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279244)]);
		ChildRecordSet val = ChartFactory.NewColorRecord(1, c, 1);
		result.Children.Add((ChildNode)val);
		result.Token.Payload = FormatCode.Typed;
		result.Token.Kind = 46;
		result.Size = result.ComputeSize();
		return result;
	}

	/// <summary>
	/// Appends a named format for e and g to c, without flushing and without changing currentBatch.
	/// </summary>
	internal void ApplyFormat(ChartBook c, long e, long g)
	{
		ChildRecordSet val = BuildNamedFormat(StringTable.Get(-301279267), e, g);
		ChartBook.Append(c, StringTable.Get(-301279351), StringTable.Get(-301279351), (ChildNode)val, 0);
	}

	/// <summary>
	/// Builds three parts under a versioned root. The first is a reference to style id c (tag 5)
	/// and format id g (tag 3). The second is a font set holding only properties that differ from
	/// the defaults. The third is an alignment set. i is read for its workbook's default font
	/// color, so i and its worksheet must be non-null.
	/// </summary>
	internal ChildRecordSet BuildCellFormat(long c, Aspose.Cells.Style e, long g, Aspose.Cells.Cell i)
	{
		ChildRecordSet result = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279442)], true);
		// Field 10 of the root gets the unsigned value 1; BuildTextFormat, BuildHeaderFormat and
		// BuildSeparatorFormat set the same field the same way.
		CellValueNode version = FormulaRecordReader2.NewRecord((FileTarget)result.Definition.Fields[10], new ParseToken(10, FormatCode.Plain), 1u);
		result.Values.Add((CellValueBase)version);

		ChildRecordSet reference = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279476)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)reference.Definition.Fields[4], new ParseToken(4, FormatCode.Plain), true);
		ChildRecordSet formatId = ChartFactory.NewIdRecord(g, 3);
		ChildRecordSet styleId = ChartFactory.NewIdRecord(c, 5);
		reference.Values.Add((CellValueBase)value);
		reference.Children.Add((ChildNode)formatId);
		reference.Children.Add((ChildNode)styleId);
		reference.Token.Payload = FormatCode.Typed;
		reference.Token.Kind = 1;
		reference.Size = reference.ComputeSize();
		result.Children.Add((ChildNode)reference);

		ChildRecordSet font = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279372)]);
		// Bold and italic are written only when set, as true in fields 1 and 2 respectively.
		if (e.Font.IsBold)
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)font.Definition.Fields[1], new ParseToken(1, FormatCode.Plain), true);
			font.Values.Add((CellValueBase)value);
		}
		if (e.Font.IsItalic)
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)font.Definition.Fields[2], new ParseToken(2, FormatCode.Plain), true);
			font.Values.Add((CellValueBase)value);
		}
		// A size of exactly 10 is skipped; any other size, e.g. 11.5, is written as a float in
		// field 3.
		if (e.Font.DoubleSize != 10d)
		{
			value = FormulaRecordReader2.NewRecord((FileTarget)font.Definition.Fields[3], new ParseToken(3, FormatCode.Float), (float)e.Font.DoubleSize);
			font.Values.Add((CellValueBase)value);
		}
		// A font color different from the workbook's default style gets two children: a color
		// record tagged 7, then the set from BuildColorFormat.
		if (e.Font.Color != i.Worksheet.Workbook.DefaultStyle.Font.Color)
		{
			ChildRecordSet fontColor = ChartFactory.NewColorRecord(1, e.Font.Color, 7);
			font.Children.Add((ChildNode)fontColor);
			ChildRecordSet colorFormat = BuildColorFormat(e.Font.Color);
			font.Children.Add((ChildNode)colorFormat);
		}
		if (e.Font.IsStrikeout)
		{
			CellValueNode strike = FormulaRecordReader2.NewRecord((FileTarget)font.Definition.Fields[12], new ParseToken(12, FormatCode.Typed), 1);
			font.Values.Add((CellValueBase)strike);
		}
		// Single maps to 1, and Double and DoubleAccounting map to 2. Any other non-zero underline
		// type writes 0 in field 11, and a zero underline writes nothing.
		if ((int)e.Font.Underline != 0)
		{
			int underline = 0;
			if (e.Font.Underline == Aspose.Cells.FontUnderlineType.Single)
			{
				underline = 1;
			}
			else if (e.Font.Underline == Aspose.Cells.FontUnderlineType.Double || e.Font.Underline == Aspose.Cells.FontUnderlineType.DoubleAccounting)
			{
				underline = 2;
			}
			CellValueNode underlineValue = FormulaRecordReader2.NewRecord((FileTarget)font.Definition.Fields[11], new ParseToken(11, FormatCode.Typed), underline);
			font.Values.Add((CellValueBase)underlineValue);
		}
		font.Token.Payload = FormatCode.Typed;
		font.Token.Kind = 11;
		font.Size = font.ComputeSize();
		result.Children.Add((ChildNode)font);

		ChildRecordSet alignment = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279424)]);
		// The value starts at 1, so Right and any unlisted type give 1. Left and General give 0,
		// and Center gives 2. Only field 1 is written.
		int horizontal = 1;
		if (e.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Left)
		{
			horizontal = 0;
		}
		else if (e.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Right)
		{
			horizontal = 1;
		}
		else if (e.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Center)
		{
			horizontal = 2;
		}
		else if (e.HorizontalAlignment == Aspose.Cells.TextAlignmentType.General)
		{
			horizontal = 0;
		}
		value = FormulaRecordReader2.NewRecord((FileTarget)alignment.Definition.Fields[1], new ParseToken(1, FormatCode.Plain), horizontal);
		alignment.Values.Add((CellValueBase)value);
		alignment.Token.Payload = FormatCode.Typed;
		alignment.Token.Kind = 12;
		alignment.Size = alignment.ComputeSize();
		result.Children.Add((ChildNode)alignment);

		// The root's Size is computed last, after the reference, font and alignment sets, each
		// already sized, are attached.
		result.Size = result.ComputeSize();
		return result;
	}

	/// <summary>
	/// c goes into a record header typed 2022. e is passed on as the style id and i as the format
	/// id, matching BuildCellFormat's parameter order. This writes to and flushes currentBatch, so
	/// ApplyDefaultStyle must have run first.
	/// </summary>
	internal void WriteCellFormat(long c, long e, Aspose.Cells.Style g, long i, Aspose.Cells.Cell o)
	{
		ChartFactory.WriteRecordHeader(currentBatch, c, 2022, StringTable.Get(-301278418));
		ChildRecordSet format = BuildCellFormat(e, g, i, o);
		ChartBook.Append(currentBatch, new ChartBook(format));
		ChartBook.Flush(currentBatch);
	}

	/// <summary>
	/// Unlike the other Write methods, this writes to the given book c rather than currentBatch and
	/// does not flush; g and i are passed to BuildHeaderFormat.
	/// </summary>
	internal void WriteRangeFormat(ChartBook c, long e, long g, long i)
	{
		ChartFactory.WriteRecordHeader(c, e, 2025, StringTable.Get(-301278418));
		ChildRecordSet format = BuildHeaderFormat(g, i);
		ChartBook.Append(c, new ChartBook(format));
	}

	/// <summary>
	/// Writes a header typed 2025 for c, then the separator format, to currentBatch without
	/// flushing.
	/// </summary>
	internal void WriteColorFormat(long c, long e)
	{
		ChartFactory.WriteRecordHeader(currentBatch, c, 2025, StringTable.Get(-301278418));
		ChildRecordSet format = BuildSeparatorFormat(e);
		ChartBook.Append(currentBatch, new ChartBook(format));
	}

	/// <summary>
	/// Appends four segment sets to c in this order: command 1 with point (0, 0), command 2 with
	/// (3, 6), command 2 with (6, 0), and command 5 with no point. Each point record is tagged 2.
	/// </summary>
	private void AddPathSegments(ChildRecordSet c)
	{
		ChildRecordSet segment = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280100)]);
		CellValueNode command = FormulaRecordReader2.NewRecord((FileTarget)segment.Definition.Fields[1], new ParseToken(1, FormatCode.Typed), 1);
		segment.Values.Add((CellValueBase)command);
		ChildRecordSet point = ChartFactory.NewPointRecord(0f, 0f, 2);
		segment.Children.Add((ChildNode)point);
		segment.Token.Kind = 1;
		segment.Size = segment.ComputeSize();
		c.Children.Add((ChildNode)segment);

		segment = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280100)]);
		command = FormulaRecordReader2.NewRecord((FileTarget)segment.Definition.Fields[1], new ParseToken(1, FormatCode.Typed), 2);
		segment.Values.Add((CellValueBase)command);
		point = ChartFactory.NewPointRecord(3f, 6f, 2);
		segment.Children.Add((ChildNode)point);
		segment.Token.Kind = 1;
		segment.Size = segment.ComputeSize();
		c.Children.Add((ChildNode)segment);

		segment = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280100)]);
		command = FormulaRecordReader2.NewRecord((FileTarget)segment.Definition.Fields[1], new ParseToken(1, FormatCode.Typed), 2);
		segment.Values.Add((CellValueBase)command);
		point = ChartFactory.NewPointRecord(6f, 0f, 2);
		segment.Children.Add((ChildNode)point);
		segment.Token.Kind = 1;
		segment.Size = segment.ComputeSize();
		c.Children.Add((ChildNode)segment);

		segment = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280100)]);
		command = FormulaRecordReader2.NewRecord((FileTarget)segment.Definition.Fields[1], new ParseToken(1, FormatCode.Typed), 5);
		segment.Values.Add((CellValueBase)command);
		segment.Token.Kind = 1;
		segment.Size = segment.ComputeSize();
		c.Children.Add((ChildNode)segment);
	}

	/// <summary>
	/// Builds a versioned root holding a versioned body and an empty trailer. The body holds a
	/// reference to c (tag 3) and WorkbookSerializer.HeaderId (tag 5). It also holds a shape group
	/// of a marker, whose path comes from AddPathSegments, and a line with an empty path.
	/// </summary>
	internal ChildRecordSet BuildHeaderFormat(long c, long e)
	{
		ChildRecordSet result = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280124)], true);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)result.Definition.Fields[10], new ParseToken(10, FormatCode.Plain), 1u);
		result.Values.Add((CellValueBase)value);

		ChildRecordSet body = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280026)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)body.Definition.Fields[10], new ParseToken(10, FormatCode.Plain), 1u);
		body.Values.Add((CellValueBase)value);

		ChildRecordSet reference = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279476)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)reference.Definition.Fields[4], new ParseToken(4, FormatCode.Plain), true);
		reference.Values.Add((CellValueBase)value);
		reference.Children.Add((ChildNode)ChartFactory.NewIdRecord(c, 3));
		reference.Children.Add((ChildNode)ChartFactory.NewIdRecord(WorkbookSerializer.HeaderId, 5));
		reference.Token.Payload = FormatCode.Typed;
		reference.Token.Kind = 1;
		reference.Size = reference.ComputeSize();
		body.Children.Add((ChildNode)reference);

		ChildRecordSet shapes = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280063)]);

		// The marker sets field 2 to 0, field 4 to true and field 5 to a fixed string. It carries
		// the four-segment path followed by a point (3, 0) tagged 3, and its token kind is 6.
		ChildRecordSet marker = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280230)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)marker.Definition.Fields[2], new ParseToken(2, FormatCode.Typed), 0);
		marker.Values.Add((CellValueBase)value);
		value = FormulaRecordReader2.NewRecord((FileTarget)marker.Definition.Fields[4], new ParseToken(4, FormatCode.Plain), true);
		marker.Values.Add((CellValueBase)value);
		value = FormulaRecordReader2.NewRecord((FileTarget)marker.Definition.Fields[5], new ParseToken(5, FormatCode.Typed), StringTable.Get(-301280256));
		marker.Values.Add((CellValueBase)value);
		ChildRecordSet path = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280139)]);
		AddPathSegments(path);
		path.Token.Kind = 1;
		path.Size = path.ComputeSize();
		marker.Children.Add((ChildNode)path);
		ChildRecordSet offset = ChartFactory.NewPointRecord(3f, 0f, 3);
		marker.Children.Add((ChildNode)offset);
		marker.Token.Payload = FormatCode.Typed;
		marker.Token.Kind = 6;
		marker.Size = marker.ComputeSize();

		// The line uses the same definition as the marker, but with a different field 5 string, an
		// empty path and token kind 7.
		ChildRecordSet line = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280230)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)line.Definition.Fields[2], new ParseToken(2, FormatCode.Typed), 0);
		line.Values.Add((CellValueBase)value);
		value = FormulaRecordReader2.NewRecord((FileTarget)line.Definition.Fields[5], new ParseToken(5, FormatCode.Typed), StringTable.Get(-301365065));
		line.Values.Add((CellValueBase)value);
		path = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280139)]);
		path.Token.Kind = 1;
		path.Size = path.ComputeSize();
		line.Children.Add((ChildNode)path);
		line.Token.Payload = FormatCode.Typed;
		line.Token.Kind = 7;
		line.Size = line.ComputeSize();

		// The marker is added before the line, so it comes first among the group's children.
		shapes.Children.Add((ChildNode)marker);
		shapes.Children.Add((ChildNode)line);
		shapes.Token.Payload = FormatCode.Typed;
		shapes.Token.Kind = 11;
		shapes.Size = shapes.ComputeSize();
		body.Children.Add((ChildNode)shapes);
		body.Token.Payload = FormatCode.Typed;
		body.Token.Kind = 1;
		body.Size = body.ComputeSize();
		result.Children.Add((ChildNode)body);

		// This trailer carries no values or children, unlike the one in BuildSeparatorFormat,
		// which sets field 11 to true.
		ChildRecordSet trailer = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280155)]);
		trailer.Token.Payload = FormatCode.Typed;
		trailer.Token.Kind = 11;
		trailer.Size = trailer.ComputeSize();
		result.Children.Add((ChildNode)trailer);
		return result;
	}

	/// <summary>
	/// Same root, body and reference layout as BuildHeaderFormat, except that the reference's tag-3
	/// id is the constant 903863. There is no shape group, and the trailer sets field 11 to true.
	/// </summary>
	internal ChildRecordSet BuildSeparatorFormat(long c)
	{
		ChildRecordSet result = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280124)], true);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)result.Definition.Fields[10], new ParseToken(10, FormatCode.Plain), 1u);
		result.Values.Add((CellValueBase)value);

		ChildRecordSet body = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280026)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)body.Definition.Fields[10], new ParseToken(10, FormatCode.Plain), 1u);
		body.Values.Add((CellValueBase)value);

		ChildRecordSet reference = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279476)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)reference.Definition.Fields[4], new ParseToken(4, FormatCode.Plain), true);
		reference.Values.Add((CellValueBase)value);
		reference.Children.Add((ChildNode)ChartFactory.NewIdRecord(903863L, 3));
		reference.Children.Add((ChildNode)ChartFactory.NewIdRecord(WorkbookSerializer.HeaderId, 5));
		reference.Token.Payload = FormatCode.Typed;
		reference.Token.Kind = 1;
		reference.Size = reference.ComputeSize();
		body.Children.Add((ChildNode)reference);
		body.Token.Payload = FormatCode.Typed;
		body.Token.Kind = 1;
		body.Size = body.ComputeSize();
		result.Children.Add((ChildNode)body);

		ChildRecordSet trailer = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301280155)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)trailer.Definition.Fields[11], new ParseToken(11, FormatCode.Plain), true);
		trailer.Values.Add((CellValueBase)value);
		trailer.Token.Payload = FormatCode.Typed;
		trailer.Token.Kind = 11;
		trailer.Size = trailer.ComputeSize();
		result.Children.Add((ChildNode)trailer);
		return result;
	}

	/// <summary>
	/// Builds the same reference as BuildCellFormat (c tag 5, g tag 3), followed by one text set.
	/// That set holds the wrap flag in field 3, the vertical alignment in field 8 and an optional
	/// fill child.
	/// </summary>
	internal ChildRecordSet BuildTextFormat(long c, Aspose.Cells.Style e, long g)
	{
		ChildRecordSet result = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279811)], true);
		CellValueNode version = FormulaRecordReader2.NewRecord((FileTarget)result.Definition.Fields[10], new ParseToken(10, FormatCode.Plain), 1u);
		result.Values.Add((CellValueBase)version);

		ChildRecordSet reference = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279476)]);
		CellValueNode value = FormulaRecordReader2.NewRecord((FileTarget)reference.Definition.Fields[4], new ParseToken(4, FormatCode.Plain), true);
		ChildRecordSet formatId = ChartFactory.NewIdRecord(g, 3);
		ChildRecordSet styleId = ChartFactory.NewIdRecord(c, 5);
		reference.Values.Add((CellValueBase)value);
		reference.Children.Add((ChildNode)formatId);
		reference.Children.Add((ChildNode)styleId);
		reference.Token.Payload = FormatCode.Typed;
		reference.Token.Kind = 1;
		reference.Size = reference.ComputeSize();
		result.Children.Add((ChildNode)reference);

		ChildRecordSet text = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279847)]);
		value = FormulaRecordReader2.NewRecord((FileTarget)text.Definition.Fields[3], new ParseToken(3, FormatCode.Plain), e.IsTextWrapped);
		text.Values.Add((CellValueBase)value);
		// Bottom maps to 2, Center to 1, and Top or any other type to 0.
		int vertical = 0;
		if (e.VerticalAlignment == Aspose.Cells.TextAlignmentType.Bottom)
		{
			vertical = 2;
		}
		else if (e.VerticalAlignment == Aspose.Cells.TextAlignmentType.Center)
		{
			vertical = 1;
		}
		else if (e.VerticalAlignment == Aspose.Cells.TextAlignmentType.Top)
		{
			vertical = 0;
		}
		value = FormulaRecordReader2.NewRecord((FileTarget)text.Definition.Fields[8], new ParseToken(8, FormatCode.Plain), vertical);
		text.Values.Add((CellValueBase)value);

		ChildRecordSet fill = null;
		// A fill is written only when fill is applied and the pattern is non-zero. A non-gradient
		// style gets a single color from ForegroundColor. A gradient style gets a fill only for
		// Horizontal, Vertical, DiagonalUp or a zero style value; any other gradient style adds no
		// fill.
		if (e.IsFillApplied && (int)e.Pattern != 0)
		{
			if (!e.IsGradient)
			{
				fill = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279244)]);
				ChildRecordSet fillColor = ChartFactory.NewColorRecord(1, e.ForegroundColor, 1);
				fill.Children.Add((ChildNode)fillColor);
				fill.Token.Payload = FormatCode.Typed;
				fill.Token.Kind = 1;
				fill.Size = fill.ComputeSize();
				text.Children.Add((ChildNode)fill);
			}
			else if (e.GetGradientStyle() == Aspose.Cells.Drawing.GradientStyleType.Horizontal || e.GetGradientStyle() == Aspose.Cells.Drawing.GradientStyleType.Vertical || e.GetGradientStyle() == Aspose.Cells.Drawing.GradientStyleType.DiagonalUp || (int)e.GetGradientStyle() == 0)
			{
				fill = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279244)]);

				// The gradient set writes 0 in field 1, 1.0 in field 3 and false in field 4, then
				// adds two stops and a direction.
				ChildRecordSet gradient = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279757)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)gradient.Definition.Fields[1], new ParseToken(1, FormatCode.Typed), 0);
				gradient.Values.Add((CellValueBase)value);
				value = FormulaRecordReader2.NewRecord((FileTarget)gradient.Definition.Fields[3], new ParseToken(3, FormatCode.Float), 1f);
				gradient.Values.Add((CellValueBase)value);
				value = FormulaRecordReader2.NewRecord((FileTarget)gradient.Definition.Fields[4], new ParseToken(4, FormatCode.Plain), false);
				gradient.Values.Add((CellValueBase)value);

				// The first stop has field 2 set to 0 and uses ForegroundColor; the second has
				// field 2 set to 1 and uses BackgroundColor. Both set field 3 to 0.5.
				ChildRecordSet firstStop = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279784)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)firstStop.Definition.Fields[2], new ParseToken(2, FormatCode.Float), 0f);
				firstStop.Values.Add((CellValueBase)value);
				value = FormulaRecordReader2.NewRecord((FileTarget)firstStop.Definition.Fields[3], new ParseToken(3, FormatCode.Float), 0.5f);
				firstStop.Values.Add((CellValueBase)value);
				ChildRecordSet stopColor = ChartFactory.NewColorRecord(1, e.ForegroundColor, 1);
				firstStop.Children.Add((ChildNode)stopColor);
				firstStop.Token.Payload = FormatCode.Typed;
				firstStop.Token.Kind = 2;
				firstStop.Size = firstStop.ComputeSize();
				gradient.Children.Add((ChildNode)firstStop);

				ChildRecordSet secondStop = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279784)]);
				value = FormulaRecordReader2.NewRecord((FileTarget)secondStop.Definition.Fields[2], new ParseToken(2, FormatCode.Float), 1f);
				secondStop.Values.Add((CellValueBase)value);
				value = FormulaRecordReader2.NewRecord((FileTarget)secondStop.Definition.Fields[3], new ParseToken(3, FormatCode.Float), 0.5f);
				secondStop.Values.Add((CellValueBase)value);
				stopColor = ChartFactory.NewColorRecord(1, e.BackgroundColor, 1);
				secondStop.Children.Add((ChildNode)stopColor);
				secondStop.Token.Payload = FormatCode.Typed;
				secondStop.Token.Kind = 2;
				secondStop.Size = secondStop.ComputeSize();
				gradient.Children.Add((ChildNode)secondStop);

				ChildRecordSet direction = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.Entries[StringTable.Get(-301279952)]);
				// Each angle is a multiple of π/4 stored as a float; e.g. Horizontal variant 1
				// gives 4.712389 (3π/2) and variant 2 gives 1.5707964 (π/2). Variants 1 and 3 give
				// the same angle for every style. Any other variant, or a style not in the switch,
				// leaves the angle at 0.
				float angle = 0f;
				switch (e.GetGradientStyle())
				{
				case Aspose.Cells.Drawing.GradientStyleType.Horizontal:
					if (e.GetGradientVariant() == 1)
					{
						angle = 4.712389f;
					}
					else if (e.GetGradientVariant() == 2)
					{
						angle = 1.5707964f;
					}
					else if (e.GetGradientVariant() == 3)
					{
						angle = 4.712389f;
					}
					break;
				case Aspose.Cells.Drawing.GradientStyleType.Vertical:
					if (e.GetGradientVariant() == 1)
					{
						angle = 0f;
					}
					else if (e.GetGradientVariant() == 2)
					{
						angle = 3.1415927f;
					}
					else if (e.GetGradientVariant() == 3)
					{
						angle = 0f;
					}
					break;
				case Aspose.Cells.Drawing.GradientStyleType.DiagonalUp:
					if (e.GetGradientVariant() == 1)
					{
						angle = 5.497787f;
					}
					else if (e.GetGradientVariant() == 2)
					{
						angle = 2.3561945f;
					}
					else if (e.GetGradientVariant() == 3)
					{
						angle = 5.497787f;
					}
					break;
				case Aspose.Cells.Drawing.GradientStyleType.DiagonalDown:
					if (e.GetGradientVariant() == 1)
					{
						angle = 3.9269907f;
					}
					else if (e.GetGradientVariant() == 2)
					{
						angle = 0.7853982f;
					}
					else if (e.GetGradientVariant() == 3)
					{
						angle = 3.9269907f;
					}
					break;
				}
				// The chosen angle goes in field 2 of the direction set, which has token kind 5.
				value = FormulaRecordReader2.NewRecord((FileTarget)direction.Definition.Fields[2], new ParseToken(2, FormatCode.Float), angle);
				direction.Values.Add((CellValueBase)value);
				direction.Token.Payload = FormatCode.Typed;
				direction.Token.Kind = 5;
				direction.Size = direction.ComputeSize();
				gradient.Children.Add((ChildNode)direction);

				gradient.Token.Kind = 2;
				gradient.Size = gradient.ComputeSize();
				fill.Children.Add((ChildNode)gradient);
				fill.Token.Payload = FormatCode.Typed;
				fill.Token.Kind = 1;
				fill.Size = fill.ComputeSize();
				text.Children.Add((ChildNode)fill);
			}
		}
		text.Token.Payload = FormatCode.Typed;
		text.Token.Kind = 11;
		text.Size = text.ComputeSize();
		result.Children.Add((ChildNode)text);
		result.Size = result.ComputeSize();
		return result;
	}

	/// <summary>
	/// Writes a header typed 6004 for c, then the text format with style id e and format id i, to
	/// currentBatch, and flushes it.
	/// </summary>
	internal void WriteTextFormat(long c, long e, Aspose.Cells.Style g, long i)
	{
		ChartFactory.WriteRecordHeader(currentBatch, c, 6004, StringTable.Get(-301278418));
		ChildRecordSet format = BuildTextFormat(e, g, i);
		ChartBook.Append(currentBatch, new ChartBook(format));
		ChartBook.Flush(currentBatch);
	}
}
#pragma warning restore 1591 // restore XML header warning

/// <summary>
/// Collects the parsed properties of one drawing shape, such as names, text, anchor cells and
/// offsets, ratios and extents, and applies its position to the attached Shape. ApplyPlacement
/// chooses a placement path from AnchorType and feeds the matching stored fields into the Shape's
/// ceia overloads or into its anchor object. GetDrawingType returns an explicitly set type first,
/// then the attached Shape's type, and finally the default CellsDrawing. Every branch of
/// ApplyPlacement uses Shape, so Shape must be set before it is called.
/// </summary>
internal sealed class ShapeInfo
{
	internal string Name;
	internal int Id;
	internal string Description;
	internal string Title;
	internal string Text;
	internal bool IsLocked;
	internal string AlternativeText;
	internal string Macro;
	internal bool IsPrintable;
	internal string HyperlinkAddress;
	internal NamedValueNode Properties;
	internal NamedValueNode TextBody;
	internal NamedValueNode FromOffset;
	internal NamedValueNode ToOffset;
	internal NamedValueNode Style;
	internal NamedValueNode Extension;
	internal Bounds TextOptions;
	internal string AnchorType;
	internal FileDescriptor FillFormat;
	internal bool IsVisible;
	internal string ImageName;
	internal int UpperLeftColumn;
	internal double Scale;
	internal int UpperLeftRow;
	internal double UpperLeftRowOffset;
	internal int LowerRightColumn;
	internal double LowerRightColumnOffset;
	internal int LowerRightRow;
	internal double LowerRightRowOffset;
	internal double LeftRatio;
	internal double TopRatio;
	internal double RightRatio;
	internal double BottomRatio;
	internal double Width;
	internal double Height;
	internal double OffsetX;
	internal double OffsetY;
	internal double ExtentWidth;
	internal double ExtentHeight;
	internal string Formula;
	internal string LinkedSource;
	internal bool UseGroupTransform;
	internal bool DrawingTypeSet;
	private Aspose.Cells.Drawing.MsoDrawingType drawingType = Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing;
	internal Aspose.Cells.Drawing.AutoShapeType autoShapeKind = Aspose.Cells.Drawing.AutoShapeType.Unknown;
	internal Aspose.Cells.Drawing.Shape Shape = null;
	public ShapeInfo()
	{
	}

	internal Bounds GetTextOptions()
	{
		// The options object is created on first request, so callers never get null back.
		if (TextOptions == null)
		{
			TextOptions = new Bounds();
		}

		return TextOptions;
	}

	internal bool HasNoSource()
	{
		// Returns true only when both Formula and LinkedSource are null or empty.
		return string.IsNullOrEmpty(Formula) && string.IsNullOrEmpty(LinkedSource);
	}

	internal Aspose.Cells.Drawing.MsoDrawingType GetDrawingType()
	{
		if (DrawingTypeSet)
		{
			return this.drawingType;
		}

		if (Shape == null)
		{
			return drawingType;
		}

		return Shape.MsoDrawingType;
	}

	internal void SetDrawingType(Aspose.Cells.Drawing.MsoDrawingType value)
	{
		drawingType = value;
		// The flag makes GetDrawingType return this value even after a Shape is attached.
		DrawingTypeSet = true;
	}

	internal Aspose.Cells.Drawing.AutoShapeType GetAutoShapeType()
	{
		return autoShapeKind;
	}

	internal void SetAutoShapeType(Aspose.Cells.Drawing.AutoShapeType value)
	{
		autoShapeKind = value;
	}

	internal void ApplyPlacement(bool keepOffsets)
	{
		if (AnchorType == StringTable.xjd(-301098759))
		{
			// A chart shape on a chart sheet only takes its size, truncated to int; any other
			// shape becomes free floating at OffsetX and OffsetY.
			if (Shape is Aspose.Cells.Drawing.ChartShape && Shape.Worksheet.Type == Aspose.Cells.SheetType.Chart)
			{
				Shape.Width = (int)Width;
				Shape.Height = (int)Height;
			}
			else
			{
				Shape.ceia(Aspose.Cells.Drawing.PlacementType.FreeFloating, false, OffsetX, OffsetY, Width, Height);
			}
		}
		else if (AnchorType == StringTable.xjd(-301098859))
		{
			// The row offset is rounded by adding 0.5 before truncating, so a non-negative offset
			// of 3.5 becomes 4.
			Shape.ceia(UpperLeftRow, (int)(UpperLeftRowOffset + 0.5), UpperLeftColumn, (int)Scale, (int)Height, (int)Width);
		}
		else if (AnchorType == StringTable.xjd(-301075263))
		{
			// With a group transform, the offsets and extents go to the group's bcud unchanged and
			// the method returns early, which skips the ImageName step at the end.
			if (UseGroupTransform)
			{
				Shape.ceis().bcud(OffsetX, OffsetY, ExtentWidth, ExtentHeight);
				return;
			}
			else
			{
				// Otherwise the EMU offsets and extents are converted to whole pixels at the
				// current DPI.
				int dpi = UnitConverter3.GetDpi();
				Shape.ceia(Aspose.Cells.Drawing.PlacementType.FreeFloating, false, (double)UnitConverter3.EmuToPixelsInt(OffsetX, dpi), (double)UnitConverter3.EmuToPixelsInt(OffsetY, dpi), (double)UnitConverter3.EmuToPixelsInt(ExtentWidth, dpi), (double)UnitConverter3.EmuToPixelsInt(ExtentHeight, dpi));
			}
		}
		else if (AnchorType == StringTable.xjd(-301075402))
		{
			if (Shape.cejd())
			{
				// Ratios are scaled to units of 4000: a LeftRatio of 0.25 and a RightRatio of 0.75
				// give a left of 1000 and a width of 2000.
				Shape.ceia(Aspose.Cells.Drawing.PlacementType.MoveAndSize, (int)(LeftRatio * 4000.0), (int)(TopRatio * 4000.0), (int)((RightRatio - LeftRatio) * 4000.0), (int)((BottomRatio - TopRatio) * 4000.0));
			}
			else
			{
				Shape.ceia(Aspose.Cells.Drawing.PlacementType.FreeFloating, false, (double)(int)(LeftRatio * 4000.0), (double)(int)(TopRatio * 4000.0), (double)(int)((RightRatio - LeftRatio) * 4000.0), (double)(int)((BottomRatio - TopRatio) * 4000.0));
			}
		}
		else if (AnchorType == StringTable.xjd(-301075430))
		{
			// This is applied only when cejd() is true; width and height become fractions of the
			// chart object's size in the same 4000 units, so a Width of 200 on a 400-wide chart
			// gives 2000.
			if (Shape.cejd())
			{
				Aspose.Cells.Charts.Chart chart = (Aspose.Cells.Charts.Chart)Shape.ceiy().celc();
				double width = chart.ChartObject.Width;
				double height = chart.ChartObject.Height;
				Shape.ceia(Aspose.Cells.Drawing.PlacementType.Move, (int)(LeftRatio * 4000.0), (int)(TopRatio * 4000.0), (int)(Width / width * 4000.0), (int)(Height / height * 4000.0));
			}
		}
		else
		{
			// The default placement is MoveAndSize, it becomes Move when ceiy().cela() is true,
			// and any ImageName text overrides both.
			Aspose.Cells.Drawing.PlacementType type = Aspose.Cells.Drawing.PlacementType.MoveAndSize;
			if (Shape.ceiy().cela())
			{
				type = Aspose.Cells.Drawing.PlacementType.Move;
			}

			if (ImageName != null)
			{
				type = EnumStringConverter.ParsePlacement(ImageName);
			}

			// Rows are clamped to index 1048575, the last of 1048576 rows, and the row offset is
			// set to that row's pixel height.
			if (UpperLeftRow >= 1048576)
			{
				UpperLeftRow = 1048575;
				UpperLeftRowOffset = Shape.Worksheet.Cells.GetRowHeightPixel(UpperLeftRow);
			}

			// With keepOffsets, the Shape's current anchor is kept and only shifted by the
			// extents, converted from EMU to pixels, first for rows and then for columns; the
			// method then returns without the ImageName step.
			if (keepOffsets)
			{
				int dpi = UnitConverter3.GetDpi();
				int row = Shape.cejb().rul().bcuk();
				double rowOffset = Shape.cejb().rul().bcum();
				int column = Shape.cejb().rul().bcun();
				double columnOffset = Shape.cejb().rul().bcup();
				double width = UnitConverter3.EmuToPixelsInt(ExtentWidth, dpi);
				double height = UnitConverter3.EmuToPixelsInt(ExtentHeight, dpi);
				double[] array = RowColumnOffsets.ShiftRowsInShape(Shape, row, rowOffset, height);
				Shape.cejb().rul().bcui((int)array[0]);
				Shape.cejb().rul().bcue(array[1]);
				array = RowColumnOffsets.ShiftRowsInShapeDouble(Shape, column, columnOffset, width);
				Shape.cejb().rul().bcuh((int)array[0]);
				Shape.cejb().rul().bcug(array[1]);
				return;
			}
			else
			{
				Shape.ceia(type, UpperLeftRow, UpperLeftRowOffset, UpperLeftColumn, Scale, LowerRightRow, LowerRightRowOffset, LowerRightColumn, LowerRightColumnOffset);
				return;
			}
		}

		// This runs only after the named anchor branches, since the default branch and the
		// group-transform case return earlier.
		if (ImageName != null && ImageName.Length != 0)
		{
			Shape.ceif(EnumStringConverter.ParsePlacement(ImageName));
		}
	}
}

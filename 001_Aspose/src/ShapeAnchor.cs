/*
 * Records where a drawing shape, sparkline or fixed-position item sits on a worksheet and turns
 * that position into values for HTML export. A constructor captures the anchor cell, offsets, end
 * cell and size from the shape's position array; the fixed-position form leaves them for the
 * setters, and ApplySparkline overwrites them for a sparkline. CompareTo orders anchors by row and
 * then column. GetBounds converts the anchor into pixel coordinates relative to a starting cell,
 * using the exporter's row and column sizes. RenderToHtml returns either the picture's own SVG
 * text with resized dimensions or the rendered shape image as a string, and ShrinkImageBase64
 * keeps downsizing an image until its Base64 form falls under a length limit.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;

internal class ShapeAnchor : IComparable
{
	private int row;

	private int column;

	private double top;

	private double left;

	private double width;

	private double height;

	private int endRow;

	private int endColumn;

	private Shape shape;

	private int index;

	/// <summary>
	/// Label kept unchanged from the constructor and returned by GetTarget.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string target;

	/// <summary>
	/// True for anchors made with the index-only constructor; for these, GetBounds returns the
	/// stored left, top, width and height directly.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool IsFixedPosition;

	/// <summary>
	/// Created only when the shape is a group; it stays null otherwise.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ArrayList children;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal string text;

	/// <summary>
	/// Fixed-position anchor with no shape: position and size stay zero until the setters run.
	/// GetRowHeight reads the shape, so it needs the other constructor.
	/// </summary>
	internal ShapeAnchor(int index, string target)
	{
		this.index = index;
		IsFixedPosition = true;
		this.target = target;
	}

	internal ShapeAnchor(Shape shape, int index, string target)
	{
		this.shape = shape;
		this.index = index;
		this.target = target;
		shape.cejl();
		if (this.shape.MsoDrawingType == MsoDrawingType.Group)
		{
			children = new ArrayList();
		}
		// Shapes inside a group keep zero position and size. Top-level shapes copy theirs from the
		// ceiv array, whose slots map as 0 column, 1 left, 2 row, 3 top, 4 end column, 6 end row,
		// 8 width and 9 height.
		if (!this.shape.IsInGroup)
		{
			double[] position = shape.ceiv();
			row = (int)position[2];
			column = (int)position[0];
			top = position[3];
			left = position[1];
			endRow = (int)position[6];
			endColumn = (int)position[4];
			width = position[8];
			height = position[9];
		}
	}

	/// <summary>
	/// Sorts by row, then column; for example, row 2 column 5 against row 2 column 3 returns 1.
	/// Offsets are ignored, so two anchors in the same cell compare equal. A null argument fails at
	/// GetRow, and an argument of another type fails at the cast.
	/// </summary>
	public int CompareTo(object obj)
	{
		ShapeAnchor current = this;
		ShapeAnchor other = (ShapeAnchor)obj;
		if (current.GetRow() > other.GetRow())
		{
			return 1;
		}
		if (current.GetRow() < other.GetRow())
		{
			return -1;
		}
		if (current.GetColumn() > other.GetColumn())
		{
			return 1;
		}
		if (current.GetColumn() < other.GetColumn())
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Anchors a sparkline at the given cell with zero offsets. The end cell is one past the
	/// sparkline's area in each direction, and width and height come from the pair returned by
	/// ccpa.
	/// </summary>
	internal void ApplySparkline(int row, int column, Cells cells, Sparkline sparkline)
	{
		CellArea cellArea = sparkline.ccpd();
		int[] array = sparkline.ccpa(cellArea);
		this.row = row;
		this.column = column;
		top = 0.0;
		left = 0.0;
		endRow = cellArea.EndRow + 1;
		endColumn = cellArea.EndColumn + 1;
		width = array[0];
		height = array[1];
	}

	/// <summary>
	/// Scans the rows for this anchor's row and returns its height. The scan stops at the first row
	/// whose Index is larger, treating the collection as sorted, and both that case and a missing
	/// row fall back to cells.cbnc().
	/// </summary>
	internal double GetRowHeight()
	{
		Cells cells = shape.cegt.celf().Cells;
		int count = cells.Rows.Count;
		Row row = null;
		for (int i = 0; i < count; i++)
		{
			row = cells.Rows[i];
			if (row.Index == GetRow())
			{
				return row.Height;
			}
			if (row.Index > GetRow())
			{
				return cells.cbnc();
			}
		}
		return cells.cbnc();
	}

	internal int GetIndex()
	{
		return index;
	}

	public double GetTop()
	{
		return top;
	}

	public void SetTop(double value)
	{
		top = value;
	}

	public double GetLeft()
	{
		return left;
	}

	public void SetLeft(double value)
	{
		left = value;
	}

	public int GetRow()
	{
		return row;
	}

	public void SetRow(int value)
	{
		row = value;
	}

	public int GetEndRow()
	{
		return endRow;
	}

	public int GetColumn()
	{
		return column;
	}

	public void SetColumn(int value)
	{
		column = value;
	}

	public int GetEndColumn()
	{
		return endColumn;
	}

	public double GetWidth()
	{
		return width;
	}

	public void SetWidth(double value)
	{
		width = value;
	}

	public double GetHeight()
	{
		return height;
	}

	public void SetHeight(double value)
	{
		height = value;
	}

	public string GetTarget()
	{
		return target;
	}

	internal string RenderToHtml(HtmlSaveOptions options)
	{
		// An SVG picture whose data ends in an SVG tag is returned as text rather than rendered.
		// Everything before the searched marker is dropped, then two attributes are set to the
		// picture's width and height. If the marker is absent, control falls through to rendering.
		if (shape is Picture { ImageType: ImageType.Svg } picture && ImageLoader.EndsWithSvgTag(picture.Data))
		{
			string text = Encoding.UTF8.GetString(picture.Data);
			int num = text.IndexOf(StringTable.xjd(-301400202));
			if (num > -1)
			{
				text = text.Substring(num);
				text = SetSvgAttribute(text, StringTable.xjd(-301208695), NumberFormatter.aped(picture.Width));
				return SetSvgAttribute(text, StringTable.xjd(-301208699), NumberFormatter.aped(picture.Height));
			}
		}
		using MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
		// The shape is rendered with the export's default font and image type, anti-aliasing and
		// ClearType text, and the resulting bytes are read back as a UTF-8 string.
		ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
		imageOrPrintOptions.DefaultFont = options.DefaultFontName;
		imageOrPrintOptions.ImageType = options.ImageOptions.ImageType;
		imageOrPrintOptions.SmoothingMode = SmoothingMode.AntiAlias;
		imageOrPrintOptions.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
		GetShape().ToImage(memoryStream, imageOrPrintOptions);
		// GetBuffer can be longer than the written data, so only the first Length bytes are
		// decoded.
		byte[] buffer = memoryStream.GetBuffer();
		return Encoding.UTF8.GetString(buffer, 0, (int)memoryStream.Length);
	}

	/// <summary>
	/// Replaces the value after the first occurrence of name, or inserts the attribute if name is
	/// absent. For the text a = "10" with name a and value 20, the search finds '=', skips the
	/// space, sees the quote and swaps 10 for 20 between the quotes.
	/// </summary>
	private static string SetSvgAttribute(string svg, string name, string value)
	{
		int num = svg.IndexOf(name);
		if (num != -1)
		{
			int num2 = svg.IndexOf('=', num);
			if (num2 == -1)
			{
				return svg;
			}
			int start;
			for (start = num2 + 1; start < svg.Length && char.IsWhiteSpace(svg[start]); start++)
			{
			}
			char quote = svg[start];
			int end;
			if (quote == '"' || quote == '\'')
			{
				start++;
				end = svg.IndexOf(quote, start);
			}
			else
			{
				// An unquoted value ends at the first whitespace or '>'.
				quote = '"';
				for (end = start; end < svg.Length && !char.IsWhiteSpace(svg[end]) && svg[end] != '>'; end++)
				{
				}
			}
			// An empty quoted value, or a missing closing quote (IndexOf gives -1), leaves the
			// text unchanged.
			if (end > start)
			{
				return svg.Substring(0, start) + value + svg.Substring(end);
			}
		}
		else
		{
			// The new attribute goes right after the first space and is built from the name, the
			// value and two string-table pieces; text with no space is returned as is.
			int end = svg.IndexOf(' ');
			if (end != -1)
			{
				return svg.Insert(end + 1, name + StringTable.xjd(-301382532) + value + StringTable.xjd(-301208592));
			}
		}
		return svg;
	}

	/// <summary>
	/// Returns Base64 for the image in stream, shrinking the image until the text is shorter than
	/// 32768 characters. A null base64 is first computed from the stream; otherwise the caller's
	/// string alone decides whether any shrinking happens, and the stream must then hold a readable
	/// image.
	/// </summary>
	internal static string ShrinkImageBase64(string base64, MemoryStream stream)
	{
		if (base64 == null)
		{
			base64 = Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length);
		}
		MemoryStream memoryStream = null;
		for (int length = base64.Length; length >= 32768; length = base64.Length)
		{
			double newWidth = 0.0;
			double newHeight = 0.0;
			using Image image = Image.FromStream(stream);
			// The longer side loses a fixed amount and the other side keeps the aspect ratio:
			// 400x300 becomes 320x240, and 300x400 becomes 350 high and 262.5 wide, truncated to
			// 262.
			if (image.Width >= image.Height)
			{
				newWidth = image.Width - 80;
				newHeight = newWidth * image.Height / image.Width;
			}
			else if (image.Height >= image.Width)
			{
				newHeight = image.Height - 50;
				newWidth = newHeight * image.Width / image.Height;
			}
			using Bitmap bitmap = new Bitmap((int)newWidth, (int)newHeight);
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
			memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			// Each pass saves a PNG and makes it the next pass's source, rewound to position 0 so
			// that Image.FromStream can read it.
			bitmap.Save(memoryStream, ImageFormat.Png);
			base64 = Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
			memoryStream.Position = 0;
			stream = memoryStream;
			graphics.Dispose();
		}
		if (memoryStream != null && memoryStream.Length != stream.Length)
		{
			memoryStream.Close();
		}
		return base64;
	}

	internal Shape GetShape()
	{
		return shape;
	}

	/// <summary>
	/// Pixel bounds relative to startRow and the cell's column. Fixed-position anchors give four
	/// values: left, top, width and height. Shape anchors give six: x, y, width, height, an extra
	/// top that is always -1, and the height before the grid-line stretch, or -1 when there was no
	/// stretch.
	/// </summary>
	internal int[] GetBounds(int startRow, HtmlCell cell, CellWriterBase writer)
	{
		if (IsFixedPosition)
		{
			return new int[4] { (int)left, (int)top, (int)width, (int)height };
		}
		RectangleF bounds = GetShape().cejx();
		// Convert.ToInt32 rounds to the nearest value, with halves going to even, rather than
		// truncating.
		double boundsWidth = Convert.ToInt32(bounds.Width);
		double boundsHeight = Convert.ToInt32(bounds.Height);
		int x = 0;
		int y = 0;
		switch (GetShape().Type)
		{
		case AutoShapeType.Line:
		case AutoShapeType.StraightConnector:
		case AutoShapeType.BentConnector2:
		case AutoShapeType.ElbowConnector:
		case AutoShapeType.BentConnector4:
		case AutoShapeType.BentConnector5:
		case AutoShapeType.LineCalloutNoBorder2:
		case AutoShapeType.LineCalloutNoBorder3:
		case AutoShapeType.LineCalloutNoBorder4:
		case AutoShapeType.LineCalloutWithAccentBar2:
		case AutoShapeType.LineCalloutWithAccentBar3:
		case AutoShapeType.LineCalloutWithAccentBar4:
		case AutoShapeType.LineCalloutWithBorder2:
		case AutoShapeType.LineCalloutWithBorder3:
		case AutoShapeType.LineCalloutWithBorder4:
		case AutoShapeType.LineCalloutWithBorderAndAccentBar2:
		case AutoShapeType.LineCalloutWithBorderAndAccentBar3:
		case AutoShapeType.LineCalloutWithBorderAndAccentBar4:
		case AutoShapeType.RectangularCallout:
		case AutoShapeType.RoundedRectangularCallout:
		case AutoShapeType.CloudCallout:
		case AutoShapeType.LineCalloutNoBorder1:
		case AutoShapeType.LineCalloutWithAccentBar1:
		case AutoShapeType.LineCalloutWithBorder1:
		case AutoShapeType.LineCalloutWithBorderAndAccentBar1:
		case AutoShapeType.RoundCallout:
			// For these line, connector and callout types, the start comes from the bounds
			// rectangle, rounded by adding 0.5 before truncating; all other types use the shape's
			// own Left and Top.
			x = (int)(bounds.Left + 0.5f);
			y = (int)(bounds.Top + 0.5f);
			break;
		default:
			x = GetShape().Left;
			y = GetShape().Top;
			break;
		}
		float shapeWidth = GetShape().Width;
		float shapeHeight = GetShape().Height;
		double rotationAngle = GetShape().RotationAngle;
		// Negative angles are normalized; for example, -45 becomes 315.
		if (rotationAngle < 0.0)
		{
			rotationAngle += 360.0;
		}
		// Only rotations that are not right angles, and not on a RectangularCallout, shift the
		// start by half the size difference between bounds and shape: up and right for wide
		// shapes, down and left otherwise.
		if (rotationAngle != 0.0 && rotationAngle != 180.0 && rotationAngle != 90.0 && rotationAngle != 270.0 && GetShape().Type != AutoShapeType.RectangularCallout)
		{
			if (shapeWidth > shapeHeight)
			{
				y -= (int)Math.Abs(bounds.Height / 2f - shapeHeight / 2f);
				x += (int)Math.Abs(bounds.Width / 2f - shapeWidth / 2f);
			}
			else
			{
				y += (int)Math.Abs(bounds.Height / 2f - shapeHeight / 2f);
				x -= (int)Math.Abs(bounds.Width / 2f - shapeWidth / 2f);
			}
		}
		else
		{
			_ = writer.afvp.Context.brzr.PresentationPreference;
		}
		SheetHtmlExporter exporter = writer.afvp;
		// x is relative to the anchor column, so the widths of the columns from the cell's column
		// up to the one before the anchor are added.
		if (GetColumn() > cell.ColumnIndex)
		{
			x += exporter.GetColumnRangeWidth(cell.ColumnIndex, GetColumn() - 1);
		}
		// When x is negative and its magnitude exceeds the anchor column width, x moves further
		// left by the excess; for example, x of -30 with a width of 20 gives -40. When the two are
		// equal, the line weight in pixels is subtracted.
		if (x < 0)
		{
			int columnWidth = exporter.GetColumnWidth(GetColumn());
			if (columnWidth < Math.Abs(x))
			{
				x -= Math.Abs(x) - columnWidth;
			}
			else if (columnWidth == Math.Abs(x))
			{
				x -= CssValueFormatter.ConvertFromPoints(UnitConverter3.GetDpi(), GetShape().Line.Weight);
			}
		}
		// The heights of the rows from startRow up to the row before the anchor are added to y.
		if (GetRow() > startRow)
		{
			y += exporter.GetRowPixelHeight(startRow, GetRow() - 1);
		}
		int extraTop = -1;
		int originalHeight = -1;
		// With presentation preference and grid lines both on, an anchor spanning more than 5 rows
		// is made taller. For 12 rows the tenth is 1, so 11 + 5 = 16 px are added.
		if (writer.afvp.Context.brzr.PresentationPreference && writer.afvp.Context.brzr.ExportGridLines)
		{
			int rowSpan = endRow - row;
			if (rowSpan > 5)
			{
				int tenth = rowSpan / 10;
				originalHeight = (int)boundsHeight;
				boundsHeight = rowSpan - tenth + (rowSpan - tenth) / 2 + boundsHeight;
			}
		}
		return new int[6] { x, y, (int)boundsWidth, (int)boundsHeight, extraTop, originalHeight };
	}

	/// <summary>
	/// True only when there is a shape with a hyperlink whose address is not blank after trimming.
	/// </summary>
	internal bool HasHyperlink()
	{
		if (shape != null && shape.Hyperlink != null)
		{
			return GetShape().Hyperlink.Address.Trim() != string.Empty;
		}
		return false;
	}
}

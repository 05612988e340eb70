using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells;
using Font = Aspose.Cells.Font;
using FontStyle = System.Drawing.FontStyle;
using Shape = Aspose.Cells.Drawing.Shape;
using Picture = Aspose.Cells.Drawing.Picture;
using ChartShape = Aspose.Cells.Drawing.ChartShape;
using ImageType = Aspose.Cells.Drawing.ImageType;
using MsoDrawingType = Aspose.Cells.Drawing.MsoDrawingType;
using MsoFormatPicture = Aspose.Cells.Drawing.MsoFormatPicture;

///
/// <summary>
/// Some useful methods for cells.
/// </summary>
///
internal sealed class SheetRenderUtils
{

	/// <summary>
	/// Matches a single format token: an optional "%n$" position prefix, an optional width, an
	/// optional ".precision" part, then exactly one letter from the set; anything else fails to
	/// match.
	/// </summary>
	static internal Regex TokenPattern = new Regex("^(([%][0-9]+[$])?)([0-9]*)([.][0-9]+)?([UWYJOPSLDHNHM])$");

	/// <summary>
	/// Maps a Unicode code point to its single-byte slot in the 0x80-0x9F range; read by
	/// CanRenderFontWithFallback when a font lacks the Unicode glyph.
	/// </summary>
	private static readonly Hashtable UnicodeToAnsi;

	static SheetRenderUtils()
	{

		UnicodeToAnsi = new Hashtable();
		UnicodeToAnsi.Add(8364, (int)0x80); // alt-0128
		UnicodeToAnsi.Add(8218, (int)0x82); // alt-0130
		UnicodeToAnsi.Add(402, (int)0x83); // alt-0131
		UnicodeToAnsi.Add(8222, (int)0x84); // alt-0132
		UnicodeToAnsi.Add(8230, (int)0x85); // alt-0133
		UnicodeToAnsi.Add(8224, (int)0x86); // alt-0134
		UnicodeToAnsi.Add(8225, (int)0x87); // alt-0135
		UnicodeToAnsi.Add(710, (int)0x88); // alt-0136
		UnicodeToAnsi.Add(8240, (int)0x89); // alt-0137
		UnicodeToAnsi.Add(352, (int)0x8A); // alt-0138
		UnicodeToAnsi.Add(8249, (int)0x8B); // alt-0139
		UnicodeToAnsi.Add(338, (int)0x8C); // alt-0140
		UnicodeToAnsi.Add(381, (int)0x8E); // alt-0142
		UnicodeToAnsi.Add(8216, (int)0x91); // alt-0145
		UnicodeToAnsi.Add(8217, (int)0x92); // alt-0146
		UnicodeToAnsi.Add(8220, (int)0x93); // alt-0147
		UnicodeToAnsi.Add(8221, (int)0x94); // alt-0148
		UnicodeToAnsi.Add(8226, (int)0x95); // alt-0149
		UnicodeToAnsi.Add(8211, (int)0x96); // alt-0150
		UnicodeToAnsi.Add(8212, (int)0x97); // alt-0151
		UnicodeToAnsi.Add(732, (int)0x98); // alt-0152
		UnicodeToAnsi.Add(8482, (int)0x99); // alt-0153
		UnicodeToAnsi.Add(353, (int)0x9A); // alt-0154
		UnicodeToAnsi.Add(8250, (int)0x9B); // alt-0155
		UnicodeToAnsi.Add(339, (int)0x9C); // alt-0156
		UnicodeToAnsi.Add(382, (int)0x9E); // alt-0158
		UnicodeToAnsi.Add(376, (int)0x9F); // alt-0159
	}

	private static float GetDpi()
	{

		return DpiHelper.GetDpi();
	}

	/// <summary>
	/// Returns the maximum row index, depending the FileFormat version
	/// </summary>
	/// <param name="workbook"></param>
	/// <returns></returns>
	static internal int GetMaxRowIndex(Workbook workbook)
	{
		if (workbook.IsExcel2007OrLater())
		{
			// Index limits are zero-based, so 1048575 is the last of 1048576 rows.
			return 1048575; //not xls
		}
		// 65535 is the last of 65536 rows.
		return 65535; //xls;
	}

	/// <summary>
	/// Returns the maximum column index, depending the FileFormat version
	/// </summary>
	/// <param name="workbook"></param>
	/// <returns></returns>
	static internal int GetMaxColumnIndex(Workbook workbook)
	{
		if (workbook.IsExcel2007OrLater())
		{
			// 16383 is the last of 16384 columns.
			return 16383; //not xls
		}
		// 255 is the last of 256 columns.
		return 255; //xls;
	}

	static internal HatchStyle ToHatchStyle(BackgroundType type)
	{
		switch (type)
		{
			case BackgroundType.DiagonalCrosshatch:
				return HatchStyle.SmallCheckerBoard;
			case BackgroundType.DiagonalStripe:
				return HatchStyle.DarkUpwardDiagonal;
			case BackgroundType.Gray6:
				return HatchStyle.Percent10;
			case BackgroundType.Gray12:
				return HatchStyle.Percent20;
			case BackgroundType.Gray25:
				return HatchStyle.Percent25;
			case BackgroundType.Gray50:
				return HatchStyle.Percent50;
			case BackgroundType.Gray75:
				return HatchStyle.Percent70;
			case BackgroundType.HorizontalStripe:
				return HatchStyle.DarkHorizontal;
			case BackgroundType.ReverseDiagonalStripe:
				return HatchStyle.DarkDownwardDiagonal;
			case BackgroundType.ThickDiagonalCrosshatch:
				return HatchStyle.Trellis;
			case BackgroundType.ThinDiagonalCrosshatch:
				return HatchStyle.Percent30;
			case BackgroundType.ThinDiagonalStripe:
				return HatchStyle.LightUpwardDiagonal;
			case BackgroundType.ThinHorizontalCrosshatch:
				return HatchStyle.SmallGrid;
			case BackgroundType.ThinHorizontalStripe:
				return HatchStyle.LightHorizontal;
			case BackgroundType.ThinReverseDiagonalStripe:
				return HatchStyle.LightDownwardDiagonal;
			case BackgroundType.ThinVerticalStripe:
				return HatchStyle.LightVertical;
			case BackgroundType.VerticalStripe:
				return HatchStyle.DarkVertical;
		}
		// None, Solid and any unlisted pattern fall back to a plain horizontal hatch.
		return HatchStyle.Horizontal;
	}

	static internal bool IntersectsCellArea(ShapeAnchorInfo anchor, CellRange2 area, int sheetIndex)
	{
		// A shape on another sheet never intersects, even if its cell indices overlap.
		if (sheetIndex != anchor.GetShape().Worksheet.Index) return false;

		// An inverted anchor has no valid extent, so it is treated as empty.
		if (anchor.GetStartRow() > anchor.GetEndRow() || anchor.GetStartColumn() > anchor.GetEndColumn()) return false;

		if (!(anchor.GetShape() is ChartShape))
		{
			RectangleF r = anchor.GetShape().CalculateBounds();
			// A zero width or zero height shape draws nothing, so it counts as outside the area.
			if (r.Width * r.Height == 0)
			{
				return false;
			}
		}

		if (anchor.GetShape() is ChartShape)
		{
			ChartShape chartShape = (ChartShape)anchor.GetShape();
			// Charts are sized through their chart object, not through CalculateBounds.
			if (chartShape.Chart.ChartObject.Width * chartShape.Chart.ChartObject.Height == 0) return false;
		}

		// Rectangles are in cell units: X is the column, Y the row, and the +1 makes the last cell
		// inclusive, so columns 2..4 give width 3.
		Rectangle shapeRect = new Rectangle(anchor.GetStartColumn(), anchor.GetStartRow(), anchor.GetEndColumn() - anchor.GetStartColumn() + 1, anchor.GetEndRow() - anchor.GetStartRow() + 1);
		Rectangle areaRect = new Rectangle(area.FirstColumn, area.FirstRow, area.LastColumn - area.FirstColumn + 1, area.LastRow - area.FirstRow + 1);
		return (shapeRect.IntersectsWith(areaRect));
	}

	/// <summary>
	/// Gets the height of specified font.
	/// </summary>
	/// <param name="font">Font object</param>
	/// <returns>Height in pixels.</returns>
	static internal int MeasureFontHeight(Font font)
	{
		// The height of a lowercase "e" stands in for the line height of the font.
		return FontMetrics.MeasureTextPixels(font.Name, (float)font.DoubleSize, "e", font.GetFontStyle()).Height;
	}

	/// <summary>
	/// Remove '%', '+'... from filename.
	/// </summary>
	/// <param name="fileName"></param>
	/// <returns></returns>
	static private string SanitizeFileName(string fileName)
	{
		return fileName.Replace('%', '_')
			.Replace('+', '_')
			.Replace(' ', '_')
			.Replace('?', '_')
			.Replace('/', '_')
			.Replace('#', '_')
			.Replace('&', '_')
			.Replace('=', '_');
	}

	/// <summary>
	/// Gets the corresponding extension of the specified format.
	/// </summary>
	/// <param name="format">ImageFormat</param>
	/// <returns>Extension like 'jpeg'..</returns>
	static private string GetExtension(ImageFormat format)
	{
		if (format.Equals(ImageFormat.Jpeg))
			return "jpeg";

		if (format.Equals(ImageFormat.Png))
			return "png";

		if (format.Equals(ImageFormat.Emf))
			return "emf";

		if (format.Equals(ImageFormat.Wmf))
			return "wmf";

		if (format.Equals(ImageFormat.Bmp))
			return "bmp";

		return null;
	}

	static internal bool HasStyleDifference(Style style, Style defaultStyle)
	{
		if (style == null) return false;

		// A non-default foreground colour or any fill pattern counts as a difference; defaultStyle
		// must not be null.
		if (style.ForegroundColor.ToArgb() != defaultStyle.ForegroundColor.ToArgb() || (int)style.Pattern != 0)
			return true;

		// Borders are read only when the style already holds a border collection, so reading them
		// does not create one.
		if (style.GetExistingBorders() != null && ((int)style.Borders[BorderType.TopBorder].LineStyle != 0 ||
			(int)style.Borders[BorderType.BottomBorder].LineStyle != 0 ||
			(int)style.Borders[BorderType.LeftBorder].LineStyle != 0 ||
			(int)style.Borders[BorderType.RightBorder].LineStyle != 0))
		{
			return true;
		}
		return false;
	}

	///
	/// <summary>
	/// Gets the print cell areas of a worksheet; areas outside the sheet limits are marked with -1.
	/// </summary>
	/// <param name="worksheet">Worksheet object.</param>
	/// <returns></returns>
	///
	static internal List<CellArea> GetUsedCellAreas(Worksheet worksheet)
	{
		Range[] ranges = worksheet.GetPageSetupInternal().GetRanges(false);
		// Null means no print area is set; callers must tell it apart from an empty list.
		if (ranges == null) return null;

		int index;
		List<CellArea> ret = new List<CellArea>();

		WorkbookSettings ws = worksheet.ParentCollection.GetWorkbook().Settings;

		int max_row, max_col;
		max_row = ws.MaxRow;
		max_col = ws.MaxColumn;

		for (index = 0; index < ranges.Length; index++)
		{
			CellArea area = ranges[index].ChangeToCellArea();
			// Columns are checked first; when columns are out of range the row bounds are kept
			// even if they are out of range as well.
			if (area.IsColumnOut(max_col))
			{
				area.EndColumn = -1;
				area.StartColumn = -1;
			}
			else if (area.IsRowOut(max_row))
			{
				area.EndRow = -1;
				area.StartRow = -1;
			}
			ret.Add(area);
		}
		return ret;
	}

	///
	/// <summary>
	/// Finds the last column that fits into the given width since 'startIndex'.
	/// </summary>
	/// <param name="buffer">Column information.</param>
	/// <param name="startIndex">The first column.</param>
	/// <param name="width">Available width.</param>
	/// <param name="scale">Scale factor.</param>
	/// <param name="endIndex">Column limit.</param>
	/// <param name="adjustBreak">If adjust page break.</param>
	/// <returns>Column index.</returns>
	/// 
	static internal int FitColumnsToWidth(CellFormatBuffer buffer, int startIndex, double width, double scale, int endIndex, bool adjustBreak)
	{
		// Column inches times 72 gives points, then scale is applied; a 1-inch column at scale 0.5
		// takes 36 points.
		double y = buffer.GetColumnInches(startIndex) * 72d * scale;

		// If the first column alone is too wide, it is still returned so that every page shows at
		// least one column.
		if (y > width) return startIndex;

		width = width - y;

		startIndex++;
		// The loop stops at the first column that uses up the rest of the width, or stops at
		// endIndex, which it never passes.
		do
		{
			y = buffer.GetColumnInches(startIndex) * 72d * scale;

			width = width - y;

			if (width <= 0) { break; }

			startIndex++;
		} while (startIndex < endIndex);

		// When the last counted column overflows, one step back keeps it on the next page. An
		// exact fit, where width is 0, keeps it on this page.
		if ((width < 0) & adjustBreak) startIndex--; //Adjust page break position

		return startIndex;
	}

	///
	/// <summary>
	/// Counts the actual text width with rotate angle considered.
	/// </summary>
	/// <returns></returns>
	/// 
	static internal int MeasureTextWidth(string text, Font font, double scale, int angle)
	{
		RichTextRun run = new RichTextRun();
		run.Text = text;
		run.Font = font;

		float size = (float)Math.Max(0.1, ((float)(run.Font.DoubleSize * scale)));
		// Style flags are built by hand: Bold=1, Italic=2, Underline=4, Strikeout=8, which match
		// the GDI+ FontStyle values.
		FontStyle style = (FontStyle)((run.Font.IsBold ? 1 : 0) + (run.Font.IsItalic ? 2 : 0) + (run.Font.IsStrikeout ? 8 : 0) + ((int)run.Font.Underline != 0 ? 4 : 0));

		TextDecoration decoration = new TextDecoration(
			MeasuredFont.Create(run.Font.Name, size, style),
			Color.Black,
			new PointF(0, 0),
			run.Text,
			run.Font.IsSuperscript,
			run.Font.IsSubscript);

		if (Math.Abs(angle) == 90)
		{
			// At 90 degrees the text is vertical, so its height is the horizontal extent. Points
			// are turned into pixels at the screen DPI and rounded up; 10pt at 96 DPI gives
			// ceil(13.33), which is 14.
			return (int)(decoration.MeasureSize().Height / 72 * GetDpi() + .999f);
		}
		else
		{
			return (int)(decoration.MeasureSize().Width / 72 * GetDpi() + .999f);
		}
	}

	///
	/// <summary>
	/// Counts the horizontal extent of rotated text.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="font">Font.</param>
	/// <param name="scale">Scale factor.</param>
	/// <param name="angle">The angle.</param>
	/// <returns></returns>
	/// 
	static internal double MeasureTextRotatedExtent(string text, Font font, double scale, int angle)
	{
		RichTextRun run = new RichTextRun();
		run.Text = text;
		run.Font = font;

		float size = Math.Max(0.1f, FontScale.Scale(font.DoubleSize, (float)scale));
		FontStyle style = font.GetFontStyle();
		TextDecoration decoration = new TextDecoration(
			MeasuredFont.Create(run.Font.Name, size, style),
			Color.Black,
			new PointF(0, 0),
			run.Text,
			run.Font.IsSuperscript,
			run.Font.IsSubscript);

		SizeF s;

		if (Math.Abs(angle) == 90)
		{
			s = decoration.GetTextSize();
			return s.Height;
		}
		else switch (angle)
			{
				// 255 is handled like 0 and the full width is returned.
				case 0:
				case 255:
					s = decoration.GetTextSize();
					return s.Width;
			}

		s = decoration.GetTextSize();
		// Other angles are projected onto the x axis with 3.14 as pi; at 60 degrees a 100pt wide
		// text gives about 50pt.
		return s.Width * Math.Cos((Math.Abs(angle) / 180f) * 3.14f);
	}

	///
	/// <summary>
	/// Counts the text width in pixels.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="font">Font.</param>
	/// <param name="scale">Scale factor.</param>
	/// <returns></returns>
	/// 
	static internal int MeasureTextWidthPixels(string text, Font font, double scale)
	{
		RichTextRun run = new RichTextRun();
		run.Text = text;
		run.Font = font;

		float size = (float)Math.Max(0.1, ((float)(run.Font.DoubleSize * scale)));
		FontStyle style = font.GetFontStyle();

		// Unlike the other measures, this one applies scale twice, once to the font size and again
		// to the pixel width, and rounds to nearest plus one pixel.
		return (int)(new TextDecoration(
			MeasuredFont.Create(run.Font.Name, size, style),
			Color.Black,
			new PointF(0, 0),
			run.Text,
			run.Font.IsSuperscript,
			run.Font.IsSubscript).MeasureSize().Width / 72 * GetDpi() * scale + .5) + 1;
	}

	/// <summary>
	/// Measures the text.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="font">Font.</param>
	/// <param name="scale">Scale factor.</param>
	static internal SizeF MeasureTextSize(string text, Font font, double scale)
	{
		RichTextRun run = new RichTextRun();
		run.Text = text;
		run.Font = font;

		float size = (float)Math.Max(0.1, ((float)(run.Font.DoubleSize * scale)));
		FontStyle style = font.GetFontStyle();

		return new TextDecoration(
			MeasuredFont.Create(run.Font.Name, size, style),
			Color.Black,
			new PointF(0, 0),
			run.Text,
			run.Font.IsSuperscript,
			run.Font.IsSubscript).MeasureSize();
	}

	static internal float MeasureTextHeight(string text, Font font, double scale)
	{
		RichTextRun run = new RichTextRun();
		run.Text = text;
		run.Font = font;

		float size = Math.Max(0.1f, FontScale.Scale(font.DoubleSize, (float)scale));

		if (font.IsSubscript || font.IsSuperscript)
		{
			// Sub- and superscript text is measured at the reduced size it is drawn with.
			size = size * FontScale.SubscriptRatio;
		}

		FontStyle style = font.GetFontStyle();

		return new TextDecoration(
			MeasuredFont.Create(run.Font.Name, size, style),
			Color.Black,
			new PointF(0, 0),
			run.Text,
			run.Font.IsSuperscript,
			run.Font.IsSubscript).GetTextSize().Height / 72 * GetDpi();
	}

	public static SizeF MeasureTextSizeFloat(string text, Font font, float scale)
	{
		float size = Math.Max(0.1f, FontScale.Scale(font.DoubleSize, scale));
		FontStyle style = (FontStyle)((font.IsBold ? 1 : 0) + (font.IsItalic ? 2 : 0) + (font.IsStrikeout ? 8 : 0) + ((int)font.Underline != 0 ? 4 : 0));

		return new TextDecoration(
			MeasuredFont.Create(font.Name, size, style),
			Color.Black,
			new PointF(0, 0),
			text,
			font.IsSuperscript,
			font.IsSubscript).GetTextSize();
	}

	static private Color ParseSectionColor(string section, Color defaultColor)
	{

		if (section == null || section.Length == 0) return defaultColor;
		// Matching is case-insensitive and by substring, so "[Red]" and "[RED]" both match; red is
		// tested before green.
		section = section.ToLower();
		if (section.IndexOf("red") >= 0)
		{
			return Color.Red;
		}

		if (section.IndexOf("green") >= 0)
		{
			return Color.Green;
		}

		return defaultColor;
	}

	static internal Color ResolveNumberFormatColor(double value, string format, Color defaultColor)
	{
		// Number format sections are positive;negative;zero, following the spreadsheet convention.
		string[] sections = format.Split(';');

		if (sections.Length >= 1)
		{
			// Positive values, or any value when there is only one section, use the first section.
			if (value > 0 || sections.Length == 1)
			{
				return ParseSectionColor(sections[0], defaultColor);
			}
			else if (value < 0 && sections.Length >= 2)
			{
				return ParseSectionColor(sections[1], defaultColor);
			}
			else if (Math.Abs(value) < 0.00000000000001 && sections.Length >= 3)
			{
				return ParseSectionColor(sections[2], defaultColor);
			}
		}

		return defaultColor;
	}

	static internal Color GetCellDisplayColor(WorksheetCellModel model)
	{
		Style s = model.CellStyle();
		Font f = s.Font;

		Cell cell = model.SourceCell();
		if (cell == null || model.ValueType() != CellValueType.IsNumeric) return f.Color;

		// Built-in format numbers 6, 8, 38 and 40 are taken as showing negatives in red.
		switch (s.Number)
		{
			case 0:
				string t = s.GetCustomString();
				if (t == null || t == string.Empty)
				{
					return f.Color;
				}
				return ResolveNumberFormatColor(cell.DoubleValue, s.GetCustomString(), f.Color);
			case 6:
			case 8:
			case 38:
			case 40:
				if (cell.DoubleValue < 0)
				{
					return Color.Red;
				}
				return f.Color;
			default:
				return f.Color;
		}
	}

	/// <summary>
	/// Gets style's fill color.
	/// </summary>
	/// <param name="s">Style.</param>
	/// <returns>Fill color.</returns>
	internal static Color GetFillColor(Style s)
	{
		if (s.Pattern == BackgroundType.None)
		{
			return Color.Empty;
		}

		return s.ForegroundColor;
	}

	/// <summary>
	/// Gets the repeated rows and columns settings in an array.
	/// </summary>
	/// <param name="sheet">Worksheet object.</param>
	/// <returns>Returns an array that contains startRow/endRow/startColumn/endColumn.
	/// </returns>
	internal static int[] GetRepeatRegionBounds(Worksheet sheet)
	{
		Range[] ranges = sheet.GetPageSetupInternal().GetRanges(true);
		// The array holds {firstRow, lastRow, firstCol, lastCol}, and -1 marks a part that is not
		// set.
		int[] area = new int[] { -1, -1, -1, -1 };
		if (ranges == null || ranges.Length == 0)
			return area;

		if (ranges[0] != null)
		{
			// Min and max put the bounds in order, even when the range was given backwards.
			area[0] = Math.Min(ranges[0].ChangeToCellArea().StartRow, ranges[0].ChangeToCellArea().EndRow);
			area[1] = Math.Max(ranges[0].ChangeToCellArea().StartRow, ranges[0].ChangeToCellArea().EndRow);
		}

		if (ranges.Length >= 2 && ranges[1] != null)
		{
			area[2] = Math.Min(ranges[1].ChangeToCellArea().StartColumn, ranges[1].ChangeToCellArea().EndColumn);
			area[3] = Math.Max(ranges[1].ChangeToCellArea().StartColumn, ranges[1].ChangeToCellArea().EndColumn);
		}

		return area;
	}

	static internal float MeasureIndentWidth(int indent, Font font, double scale)
	{

		if (indent == 0) return 0;

		// One indent level is three space widths at the unscaled size, multiplied by scale
		// afterwards; 2 levels with a 4pt space at scale 1 give 24pt.
		return FontCatalog.GetProvider().GetFont(font.Name, font.GetFontStyle(), false).GetCharWidth(32, (float)font.DoubleSize)
			* 3f * indent
			* (float)scale;
	}

	static internal float MeasureIndentHeight(int indent, Font font, double scale)
	{
		if (indent == 0) return 0;

		FontMetrics m = FontCatalog.GetProvider().GetFont(font.Name, font.GetFontStyle(), false);
		float factor = FontScale.Scale(font.DoubleSize, (float)scale);

		// Here the scale goes into the font size itself, so the result can differ from
		// MeasureIndentWidth when FontScale does not scale linearly.
		return m.GetCharWidth(32, factor) * 3f * indent;
	}

	static internal float MeasureCheckboxWidth(bool visible, Font font, double scale)
	{

		if (!visible) return 0;

		FontMetrics m = FontCatalog.GetProvider().GetFont(font.Name, font.GetFontStyle(), false);
		float factor = FontScale.Scale(font.DoubleSize, (float)scale);

		// The box takes one space width plus 9 points, scaled.
		return m.GetCharWidth(32, factor) + 9f * (float)scale;
	}

	/// <summary>
	/// Gets the size needed to show the specified number.
	/// </summary>
	/// <param name="number">Number to show.</param>
	/// <param name="font">Font.</param>
	/// <returns></returns>
	static internal SizeF MeasureRichTextSize(int number, Font font)
	{
		float size = (float)font.DoubleSize;
		FontStyle style = font.GetFontStyle();

		FontMetrics d = FontCatalog.GetProvider().GetFont(font.Name, style, false);

		// Numbers below 999 are sized by a fixed four-space string instead of their digits.
		string s = (number < 999 ? "    " : NumberFormatter.Format(number));

		float w = d.MeasureString(s, size) + 2 * FontHeightCalculator.GetIndent(font.Name, size, style) + 1;

		// Sample text with tall and deep glyphs gives the full line height, turned from pixels
		// back to points.
		float h = FontMetrics.MeasureTextPixels(font.Name, size, "@^!jgqEATNQC,.^", style).Height * 72f / GetDpi();

		return new SizeF(w, h);
	}

	static internal bool TryFindRegionContaining(int row, int column, ArrayList regions, out CellRange2 found)
	{
		// The out value is an inverted, empty range when nothing is found.
		found = new CellRange2(1, 1, 0, 0);
		foreach (CellRange2 rg in regions)
		{
			// Regions must be sorted by FirstRow; the scan stops as soon as a region starts below
			// the row.
			if (row < rg.FirstRow) break;

			if (row >= rg.FirstRow && row <= rg.LastRow && column >= rg.FirstColumn && column <= rg.LastColumn)
			{
				found = rg;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gets the height for the specified row.
	/// </summary>
	/// <param name="cells">Data source.</param>
	/// <param name="index">Specified index.</param>
	/// <returns>row height.</returns>
	static internal double GetRowHeight(Cells cells, int index)
	{
		return cells.Rows.HeightTable.GetHeightPoints(index);
	}

	/// <summary>
	/// Gets the height pixel for the specified row.
	/// </summary>
	/// <param name="cells"></param>
	/// <param name="index"></param>
	/// <returns></returns>
	static internal int GetRowCount(Cells cells, int index)
	{
		return cells.Rows.HeightTable.GetHeightPixels(index);
	}

	/// <summary>
	/// Gets the total height for the range from startIndex to endIndex.
	/// </summary>
	/// <param name="cells">Data source.</param>
	/// <param name="startIndex">Start row index.</param>
	/// <param name="endIndex">End row index.</param>
	/// <returns>Total height.</returns>
	static internal double GetRowHeightBetween(Cells cells, int startIndex, int endIndex)
	{
		if (startIndex > endIndex) return 0;
		return cells.Rows.HeightTable.GetHeightPoints(startIndex, endIndex);
	}

	/// <summary>
	/// Gets the total height pixel for the range from startIndex to endIndex.
	/// </summary>
	/// <param name="cells">Data source.</param>
	/// <param name="startIndex">Start row index.</param>
	/// <param name="endIndex">End row index.</param>
	/// <returns>Total height</returns>
	static internal int GetRowCountBetween(Cells cells, int startIndex, int endIndex)
	{
		if (startIndex > endIndex) return 0;
		return cells.Rows.HeightTable.GetHeightPixels(startIndex, endIndex);
	}

	/// <summary>
	/// Gets the width for the specified column.
	/// </summary>
	/// <param name="cells">Data source.</param>
	/// <param name="index">Specified column index.</param>
	/// <returns>Column width.</returns>
	static internal double GetColumnWidth(Cells cells, int index)
	{
		return cells.ColumnFormats.GetColumnInches(index) * 72;
	}

	/// <summary>
	/// Gets the total width for the range from startIndex to endIndex.
	/// </summary>
	/// <param name="cells">Data source.</param>
	/// <param name="startIndex">Start column index.</param>
	/// <param name="endIndex">End column index.</param>
	/// <returns>Total width.</returns>
	static internal double GetColumnWidthBetween(Cells cells, int startIndex, int endIndex)
	{
		if (startIndex > endIndex) return 0;
		return cells.ColumnFormats.GetCellWidthUnits(startIndex, endIndex) * 72;
	}

	/// <summary>
	/// Gets column width in pixel for the specified column.
	/// </summary>
	/// <param name="cells">Cells collection.</param>
	/// <param name="index">Specified column index.</param>
	/// <returns>Column width.</returns>
	static internal int GetColumnCount(Cells cells, int index)
	{
		return cells.ColumnFormats.Rows(index);
	}

	/// <summary>
	/// Gets total width in pixel for the range from startIndex to endIndex..
	/// </summary>
	/// <param name="cells">Cells collection</param>
	/// <param name="startIndex">Start column index.</param>
	/// <param name="endIndex">End column index.</param>
	/// <returns>Total width.</returns>
	static internal int GetColumnCountBetween(Cells cells, int startIndex, int endIndex)
	{
		if (startIndex > endIndex) return 0;
		return cells.ColumnFormats.GetCellPixels(startIndex, endIndex);
	}

	///
	/// <summary>
	/// Replaces the fonts that can't render their text.
	/// </summary>
	/// <param name="runs">Text runs.</param>
	/// <param name="workbook">Workbook object.</param>
	/// <param name="embedFonts">If need to use the embed fonts technology.</param>
	/// <param name="renderer">Font substitution information.</param>
	///
	static internal void ApplyFontFallbacks(ArrayList runs, Workbook workbook, bool embedFonts, AbstractTextRenderer renderer)
	{
		// Run sizes are normalized first, so that substitutes copy the normalized DoubleSize.
		FontScale.Normalize(runs);

		foreach (RichTextRun run in runs)
		{
			if (!FontCatalog.GetProvider().CanRender(run.Font.Name, run.Font.GetFontStyle(), run.Text, embedFonts))
			{
				// A new Font is built, so the shared font of the run is never changed; only this
				// run gets the substitute.
				Font f = new Font(workbook.Worksheets, null, false);
				f.Copy(run.Font, null);
				f.DoubleSize = run.Font.DoubleSize;
				string n = renderer.RenderStyled(run.Font.Name, run.Font.GetFontStyle(), embedFonts, run.Text);
				if (n != null)
				{
					f.SetFontName(n, true, FontSchemeType.None);
					run.Font = f;
				}
				else
				{
					// When no named substitute is found, the first code point of the text picks a
					// font; if none exists the run keeps its font.
					CharInfo[] items = CharUtility.GetInstance().ToCharInfos(run.Text);
					if (items.Length != 0)
					{
						FontMetrics d = FontCatalog.GetProvider().GetFontBySize(run.Font.GetFontStyle(), items[0].CodePoint);
						if (d != null)
						{
							f.SetFontName(d.GetFontName(), true, FontSchemeType.None);
							run.Font = f;
						}
					}
				}
			}
		}
	}

	static internal bool IsCrossTextKept(TextCrossType type)
	{
		return type == TextCrossType.CrossKeep || type == TextCrossType.CrossOverride;
	}

	private static Image ReplaceImage(Image old, Image next)
	{
		if (!ReferenceEquals(old, next)) old.Dispose();
		return next;
	}

	/// <summary>
	/// Indicates if the font of the run can render its text.
	/// </summary>
	/// <param name="run">Text run.</param>
	/// <param name="requireBold">Bolded.</param>
	/// <returns>If the font can render the text.</returns>
	static internal bool CanRenderFontWithFallback(RichTextRun run, bool requireBold)
	{
		FontProvider provider = FontCatalog.GetProvider();

		FontMetrics rec;

		FontStyle style = run.Font.GetFontStyle();

		// lookup table directly, ommit size info. 
		rec = provider.TryGetFont(run.Font.NameValue, style, false);
		if (rec == null)
		{
			return false;
		}

		// If bold formatting is expected by user, while the font doesn't define Bold.
		if (requireBold && (style & FontStyle.Bold) != 0 && (rec.GetStyleFlags() & FontStyle.Bold) == 0)
		{
			return false;
		}

		CharInfo[] items = CharUtility.GetInstance().ToCharInfos(run.Text);

		for (int i = 0; i < items.Length; i++)
		{
			int index = items[i].CodePoint;
			// Line breaks never count as missing glyphs.
			if (index == 0x0A || index == 0x0D)
			{
				continue;
			}
			if (rec.GetFontTable().Contains(index) == false)
			{
				// A font without the Unicode glyph may still hold it at the single-byte slot; in
				// that case the run text is rewritten in place to that code point.
				if (rec.IsLayoutDirty() && UnicodeToAnsi.Contains(index))
				{
					index = (int)UnicodeToAnsi[index];
					if (rec.GetFontTable().Contains(index))
					{
						items[i] = new CharInfo(index, items[i].Attribute);
						run.Text = CharUtility.GetInstance().ToText(items);
						continue;
					}
				}
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Process picture save.
	/// </summary>
	/// <param name="images">Image list.</param>
	/// <param name="shape">Shape object.</param>
	/// <param name="index">Image index.</param>
	/// <param name="settings">Image settings.</param>
	/// <param name="cache">Processed images.</param>
	/// <returns>Image stream.</returns>
	static internal MemoryStream GetPictureStream(ImageItemList images, Shape shape, int index, IResizable settings, Hashtable cache)
	{
		// output stream
		MemoryStream output = new MemoryStream();

		// An index outside the list means the bytes come straight from the picture; the stream
		// returned may be empty.
		if (index < 0 || index >= images.Count)
		{
			if (shape.MsoDrawingType == MsoDrawingType.Picture)
			{
				Picture pic = (Picture)shape;
				if (pic.HasImage() && pic.GetImageBytes() != null)
				{
					Stream stream = pic.GetImageStream();
					if (stream != null)
					{
						StreamUtilities.CopyStream(stream, output);
						output.Seek(0, SeekOrigin.Begin);
						return output;
					}
				}
			}
			output.Seek(0, SeekOrigin.Begin);
			return output;
		}

		// A cache hit skips decoding. Only streams that were re-encoded are cached; EMF and WMF
		// returns are not cached.
		if (cache == null || cache[index] == null)
		{
			ImageEntry2 entry = ImageEntryList.ToImageEntry(images[index]);
			if (entry.GetData() != null)
			{
				Picture pic = (Picture)shape;
				MsoFormatPicture dpfp = shape.FormatPicture;
				double leftCrop = dpfp.LeftCrop;
				double rightCrop = dpfp.RightCrop;
				double topCrop = dpfp.TopCrop;
				double bottomCrop = dpfp.BottomCrop;
				// With a crop set, the effects below are skipped and the raw bytes are written.
				if (leftCrop + rightCrop + topCrop + bottomCrop == 0)
				{
					// 6500 and 100000 are the neutral temperature and transparency values; any
					// other value, or any flag, sends the image through the effect chain.
					if (dpfp.GetBrightness() != 0 || dpfp.Contrast != 0 || dpfp.GetTemperature() != 6500 || dpfp.GetTransparency() != 100000 || dpfp.AlphaModColors != null
						|| dpfp.IsGray || dpfp.IsBiLevel)
					{
						Image image = DrawingUtils.LoadPictureImage(pic);
						if (dpfp.IsGray && dpfp.IsBiLevel)
						{
							// Background transparency on a 0-100000 scale is mapped to a 0-255
							// threshold; 50000 gives 127.
							int bi = (int)(dpfp.GetBackgroundTransparency() / 100000.0f * 255);
							image = ReplaceImage(image, DrawingUtils.ToThresholdGrayscale(image, shape.Width, shape.Height, true, bi));
						}
						// This also runs after the bi-level step above, so a gray bi-level image
						// is thresholded twice.
						if (dpfp.IsGray)
						{
							// lose color.
							image = ReplaceImage(image, DrawingUtils.ToThresholdGrayscale(image, shape.Width, shape.Height, false, 0x7F));
						}
						if (dpfp.GetBrightness() != 0)
						{
							image = ReplaceImage(image, DrawingUtils.AdjustBrightness(image, image.Width, image.Height, dpfp.GetBrightness()));
						}
						if (dpfp.Contrast != 0)
						{
							image = ReplaceImage(image, DrawingUtils.AdjustContrast(image, image.Width, image.Height, dpfp.Contrast));
						}
						if (dpfp.GetTransparency() != 100000 || dpfp.GetTemperature() != 6500)
						{
							image = ReplaceImage(image, DrawingUtils.ApplyColorTemperature(image, image.Width, image.Height, dpfp.GetTransparency(), dpfp.GetTemperature()));
						}
						if (dpfp.AlphaModColors != null)
						{
							System.Drawing.Color loc = dpfp.AlphaModColors[0].GetColor(shape.Worksheet.Workbook);
							System.Drawing.Color hic = dpfp.AlphaModColors[1].GetColor(shape.Worksheet.Workbook);
							if (!loc.IsEmpty && !hic.IsEmpty)
							{
								image = ReplaceImage(image, DrawingUtils.ApplyGradientMap(image, loc, hic));
							}
						}
						// Images with effects are always saved as PNG before the type is detected
						// below.
						image.Save(output, ImageFormat.Png);
						image.Dispose();
					}
					else
					{
						if (pic.SignatureLine != null)
						{
							DrawingUtils.DrawSignatureStamp(pic, output, true);
						}
						else
						{
							byte[] photo = entry.GetData();
							if (ImageLoader.RequiresCloudMetafileRendering(entry.GetImageType()))
							{
								photo = ImageLoader.RasterizeMetafile(entry.GetData(), entry.GetImageType());
							}
							output.Write(photo, 0, photo.Length);
						}
					}
				}
				else
				{
					if (pic.SignatureLine != null)
					{
						DrawingUtils.DrawSignatureStamp(pic, output, true);
					}
					else
					{
						byte[] fl = entry.GetData();
						if (ImageLoader.RequiresCloudMetafileRendering(entry.GetImageType()))
						{
							fl = ImageLoader.RasterizeMetafile(entry.GetData(), entry.GetImageType());
						}
						output.Write(fl, 0, fl.Length);
					}
				}

				output.Seek(0, SeekOrigin.Begin);

				// Get image file type.
				ImageType type = ImageLoader.DetectImageTypeFromStream(output);

				// Metafiles are returned as they are and are not re-encoded or cached.
				if (type == ImageType.Emf || type == ImageType.Wmf)
				{
					return output;
				}

				// parser picture
				MemoryStream ret = ReencodeImageStream(output, type, shape, settings);

				if (cache != null)
				{
					cache[index] = ret;
				}

				return ret;
			}
		}
		else
		{
			if (cache != null && cache[index] != null)
			{
				output = (MemoryStream)cache[index];
			}
		}

		output.Seek(0, SeekOrigin.Begin);

		return output;
	}

	/// <summary>
	/// Process a memory stream containing image data.
	/// </summary>
	/// <param name="output">MemoryStream which hold image data.</param>
	/// <param name="type">Image type.</param>
	/// <param name="shape">Image belong.</param>
	/// <param name="settings">Image parse setting.</param>
	/// <returns>Processed image.</returns>
	static internal MemoryStream ReencodeImageStream(MemoryStream output, ImageType type, Shape shape, IResizable settings)
	{
		// Prepare image data.
		Image bmp = null;

		bool dispose = false;
		// For GIF only the first frame is decoded, so animation is lost.
		if (type == ImageType.Gif)
		{
			GifDecoder gif = new GifDecoder();
			bmp = gif.DecodeFirstFrame(output);
			dispose = true;
		}
		else
		{
			bmp = Image.FromStream(output);
		}

		// Process LineArt 
		if (shape != null && shape.FormatPicture.IsBiLevel)
		{
			// The image is copied into a new Bitmap before the source is disposed, because
			// Image.FromStream ties the image to its stream.
			Bitmap b = new Bitmap(bmp);
			try
			{
				bmp.Dispose();
				bmp = DrawingUtils.CloneBitmap(b);
				if (!ReferenceEquals(bmp, b)) b.Dispose();
				dispose = true;
			}
			catch
			{
				// If cloning fails, the plain Bitmap copy is used and dispose stays as it was.
				bmp = b;
			}
		}

		if (bmp == null)
		{
			throw new CellsException(ExceptionType.InvalidData, "The PictureData is invalid.");
		}

		if (settings != null)
		{
			settings.Resize(bmp.Width, bmp.Height);
		}

		MemoryStream ms = new MemoryStream();

		// Images under 8 pixels on either side are always saved as PNG.
		if (bmp.Width < 8 || bmp.Height < 8)
		{
			ImageFormatHelper.SaveAsPng(bmp, ms);
		}
		else
		{
			if (dispose)
			{
				ImageFormatHelper.SaveAsPng(bmp, ms);
			}
			else
			{
				// Parser picture
				switch (bmp.PixelFormat)
				{
					case PixelFormat.Format32bppRgb:
						// Opaque 32bpp images become JPEG at quality 75 to keep memory low.
						ImageFormatHelper.SaveAsJpeg(bmp, ms, 75); // for jpeg file, if using PNG format, will cost much memory.
						break;
					case PixelFormat.Format24bppRgb:
						// 24bpp sources are passed through byte for byte, with no re-encoding.
						output.Seek(0, SeekOrigin.Begin);
						StreamUtilities.CopyStream(output, ms);
						break;
					case PixelFormat.Format32bppArgb:
						ImageFormatHelper.SaveAsPng(bmp, ms);
						break;
					default:
						ImageFormatHelper.SaveAsPng(bmp, ms);
						break;
				}
			}
		}

		bmp.Dispose();

		ms.Seek(0, SeekOrigin.Begin);

		return ms;
	}
}

/*
 * Static helpers for rendering worksheets to PDF. They cover sheet limits, fill-pattern mapping,
 * deciding whether a shape falls inside a printed cell range, and text measurement through
 * GlyphsFont and GarmenixGlyphs. They also cover number-format font colors, print areas and
 * titles, row and column sizes, font fallback for text runs, and turning a shape's picture into a
 * ready image stream. The only shared state is the screen DPI and the symbol remap table, both
 * fixed when the type is first used. Picture data flows from WritePictureToStream through optional
 * image effects into StandardizeImage, and the result may be cached per picture id in the caller's
 * table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Collections;
using FontStyle = System.Drawing.FontStyle;
using System.Text.RegularExpressions;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Converter;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Rendering.Metafile;
using Aspose.Cells.OpenXML;
using Aspose.Cells.MsoDrawing;

namespace Aspose.Cells.PdfFD
{
	internal class PdfHelper
	{
		/// <summary>
		/// Read once at type initialization; every point-to-pixel conversion below divides by 72
		/// and multiplies by this value.
		/// </summary>
		private static float gDpi = DPIUtil.GetDPI();

		/// <summary>
		/// Matches runs of digits, commas and periods, so "1,234.5" is taken as one match.
		/// </summary>
		internal static Regex RegexDouble = new Regex("[\\d,\\.]+");

		/// <summary>
		/// Maps certain Unicode code points to single-byte codes in the 0x80–0x9F range;
		/// IsFontCanShowText consults it only for symbolic fonts that lack the original glyph.
		/// </summary>
		private static readonly Hashtable gSymbolMap = new Hashtable();

		static PdfHelper()
		{
			gSymbolMap[8364] = 0x80;
			gSymbolMap[8218] = 0x82;
			gSymbolMap[402] = 0x83;
			gSymbolMap[8222] = 0x84;
			gSymbolMap[8230] = 0x85;
			gSymbolMap[8224] = 0x86;
			gSymbolMap[8225] = 0x87;
			gSymbolMap[710] = 0x88;
			gSymbolMap[8240] = 0x89;
			gSymbolMap[352] = 0x8A;
			gSymbolMap[8249] = 0x8B;
			gSymbolMap[338] = 0x8C;
			gSymbolMap[381] = 0x8E;
			gSymbolMap[8216] = 0x91;
			gSymbolMap[8217] = 0x92;
			gSymbolMap[8220] = 0x93;
			gSymbolMap[8221] = 0x94;
			gSymbolMap[8226] = 0x95;
			gSymbolMap[8211] = 0x96;
			gSymbolMap[8212] = 0x97;
			gSymbolMap[732] = 0x98;
			gSymbolMap[8482] = 0x99;
			gSymbolMap[353] = 0x9A;
			gSymbolMap[8250] = 0x9B;
			gSymbolMap[339] = 0x9C;
			gSymbolMap[382] = 0x9E;
			gSymbolMap[376] = 0x9F;
		}

		/// <summary>
		/// The larger limit (2^20 - 1) applies when the workbook has Is2007Process set; otherwise
		/// the limit is 2^16 - 1.
		/// </summary>
		internal static int GetRowLimit(Workbook book)
		{
			if (book.Is2007Process)
			{
				return 1048575;
			}
			return 65535;
		}

		/// <summary>
		/// Same split as GetRowLimit: 2^14 - 1 when Is2007Process is set, otherwise 2^8 - 1.
		/// </summary>
		internal static int GetColumnLimit(Workbook book)
		{
			if (book.Is2007Process)
			{
				return 16383;
			}
			return 255;
		}

		/// <summary>
		/// Any pattern not listed, including solid or none, falls back to HatchStyle.Horizontal, so
		/// callers should only use this for patterned fills.
		/// </summary>
		internal static HatchStyle ToHatchStyle(BackgroundType pattern)
		{
			switch (pattern)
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
			default:
				return HatchStyle.Horizontal;
			}
		}

		/// <summary>
		/// The checks run cheapest first. A shape on another sheet, an inverted anchor, or zero
		/// drawn size is rejected before the overlap test.
		/// </summary>
		internal static bool IsShapeNeedToShow(ShapeInfo shapeInfo, CellAreas cellArea, int sheetIndex)
		{
			if (sheetIndex != shapeInfo.Shape.Worksheet.Index)
			{
				return false;
			}
			if (shapeInfo.TopRow > shapeInfo.BottomRow || shapeInfo.LeftColumn > shapeInfo.RightColumn)
			{
				return false;
			}
			// Non-chart shapes are judged by their ActualRect area, and charts by their chart
			// object's width times height. A zero in either dimension hides the shape.
			if (!(shapeInfo.Shape is Aspose.Cells.Drawing.ChartShape))
			{
				RectangleF actualRect = shapeInfo.Shape.ActualRect;
				if (actualRect.Width * actualRect.Height == 0f)
				{
					return false;
				}
			}
			if (shapeInfo.Shape is Aspose.Cells.Drawing.ChartShape)
			{
				Aspose.Cells.Drawing.ChartShape chartShape = (Aspose.Cells.Drawing.ChartShape)shapeInfo.Shape;
				if (chartShape.Chart.ChartObject.Width * chartShape.Chart.ChartObject.Height == 0)
				{
					return false;
				}
			}
			// Both rectangles are built in (column, row) cell-index space with inclusive ends
			// turned into counts. For example, shape rows 2–4 and area rows 4–10 overlap at row 4,
			// so the result is true.
			System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(shapeInfo.LeftColumn, shapeInfo.TopRow, shapeInfo.RightColumn - shapeInfo.LeftColumn + 1, shapeInfo.BottomRow - shapeInfo.TopRow + 1);
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(cellArea.StartColumn, cellArea.StartRow, cellArea.EndColumn - cellArea.StartColumn + 1, cellArea.EndRow - cellArea.StartRow + 1);
			return rectangle.IntersectsWith(rect);
		}

		internal static int GetDefaultRowHeight(Aspose.Cells.Font font)
		{
			// Uses the measured height of a "|" glyph at the font's size and style as the row
			// height.
			return TTFont.GetTextSizePoint(font.Name, (float)font.DoubleSize, "|", font.GetFontStyle()).Height;
		}

		/// <summary>
		/// Each of %, +, space, ?, /, #, &amp; and = becomes an underscore, so "a b?c" turns into
		/// "a_b_c".
		/// </summary>
		private static string UrlSwap(string s)
		{
			return s.Replace("%", "_").Replace("+", "_").Replace(" ", "_")
				.Replace("?", "_")
				.Replace("/", "_")
				.Replace("#", "_")
				.Replace("&", "_")
				.Replace("=", "_");
		}

		/// <summary>
		/// Only JPEG, PNG, EMF, WMF and BMP are recognized; any other format yields null.
		/// </summary>
		private static string GetFileSuffix(System.Drawing.Imaging.ImageFormat type)
		{
			if (type.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
			{
				return ".jpg";
			}
			if (type.Equals(System.Drawing.Imaging.ImageFormat.Png))
			{
				return ".png";
			}
			if (type.Equals(System.Drawing.Imaging.ImageFormat.Emf))
			{
				return ".emf";
			}
			if (type.Equals(System.Drawing.Imaging.ImageFormat.Wmf))
			{
				return ".wmf";
			}
			if (type.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
			{
				return ".bmp";
			}
			return null;
		}

		/// <summary>
		/// A style counts as worth writing when its fill color differs from the default, any
		/// pattern is set, or at least one of the four borders has a line style. A null style is
		/// never written.
		/// </summary>
		internal static bool IsWriteStyle(Style style, Style defaultStyle)
		{
			if (style == null)
			{
				return false;
			}
			if (style.ForegroundColor.ToArgb() != defaultStyle.ForegroundColor.ToArgb() || style.Pattern != 0)
			{
				return true;
			}
			// Borders are inspected only when the style already owns a border collection, so
			// asking for them does not create empty ones.
			if (style.GetInternalBorders() != null)
			{
				if (style.Borders[BorderType.TopBorder].LineStyle == CellBorderType.None && style.Borders[BorderType.BottomBorder].LineStyle == CellBorderType.None && style.Borders[BorderType.LeftBorder].LineStyle == CellBorderType.None)
				{
					return style.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null when the sheet has no print area. Otherwise it returns one entry per range,
		/// in range order.
		/// </summary>
		internal static System.Collections.Generic.List<CellArea> GetPrintAreas(Worksheet worksheet)
		{
			Range[] printRanges = worksheet.InnerPageSetup.GetPrintRanges(false);
			if (printRanges == null)
			{
				return null;
			}
			System.Collections.Generic.List<CellArea> list = new System.Collections.Generic.List<CellArea>();
			WorkbookSettings settings = worksheet.Sheets.Workbook.Settings;
			int maxRow = settings.MaxRow;
			int maxColumn = settings.MaxColumn;
			for (int i = 0; i < printRanges.Length; i++)
			{
				CellArea area = printRanges[i].Area;
				// A range spanning whole rows gets its column bounds set to -1, and one spanning
				// whole columns gets its row bounds set to -1. This marks that dimension as
				// unbounded for the consumer.
				if (area.IsWholeRow(maxColumn))
				{
					area.EndColumn = (area.StartColumn = -1);
				}
				else if (area.IsWholeColumn(maxRow))
				{
					area.EndRow = (area.StartRow = -1);
				}
				list.Add(area);
			}
			return list;
		}

		/// <summary>
		/// Walks right from column, subtracting each column's scaled width in points from widthPt.
		/// If the first column alone is wider than widthPt, that column is returned.
		/// </summary>
		internal static int GetSpanColumnPrintView(IColumnWidthAccessor colWidthAccessor, int column, double widthPt, double defaultScale, int limitedColumn, bool isPageWidth)
		{
			double num = colWidthAccessor.GetColumnWidthInch(column) * 72d * defaultScale;
			if (num > widthPt)
			{
				return column;
			}
			widthPt -= num;
			column++;
			// The loop also stops at limitedColumn. Example: 1-inch columns, scale 1, widthPt 200.
			// Column 0 leaves 128 and column 1 leaves 56, then column 2 drives it to -16 and the
			// loop breaks at 2.
			while (true)
			{
				num = colWidthAccessor.GetColumnWidthInch(column) * 72d * defaultScale;
				widthPt -= num;
				if (!(widthPt > 0.0))
				{
					break;
				}
				column++;
				if (!(column < limitedColumn))
				{
					break;
				}
			}
			// For page width, the partly fitting column is dropped, so the example above returns
			// 1. Otherwise it returns 2, the column that overflows.
			if (widthPt < 0.0 && isPageWidth)
			{
				column--;
			}
			return column;
		}

		/// <summary>
		/// Returns a pixel width rounded up. For example, 36.1 points at 96 DPI gives 48.13, and
		/// adding 0.999 truncates to 49.
		/// </summary>
		internal static int GetStringWidthWithAngle(string text, Aspose.Cells.Font font, double scaling, int rotation)
		{
			DataFormatRun dataFormatRun = new DataFormatRun();
			dataFormatRun.Text = text;
			dataFormatRun.Font = font;
			float size = System.Math.Max(0.1f, (float)(dataFormatRun.Font.DoubleSize * scaling));
			// The bits built here are the System.Drawing.FontStyle values: 1 bold, 2 italic, 4
			// underline and 8 strikeout. Any non-zero underline type counts as underline.
			FontStyle fontStyle = (FontStyle)((dataFormatRun.Font.IsBold ? 1 : 0) | (dataFormatRun.Font.IsItalic ? 2 : 0) | (dataFormatRun.Font.IsStrikeout ? 8 : 0) | ((dataFormatRun.Font.Underline != 0) ? 4 : 0));
			GlyphsFont font2 = GlyphsFont.FetchFont(dataFormatRun.Font.Name, size, fontStyle);
			GarmenixGlyphs garmenixGlyphs = new GarmenixGlyphs(font2, Color.Black, new System.Drawing.PointF(0f, 0f), dataFormatRun.Text, dataFormatRun.Font.IsSuperscript, dataFormatRun.Font.IsSubscript);
			// At ±90 degrees the text runs vertically, so its extent across the cell is the glyph
			// height, not the width.
			if (System.Math.Abs(rotation) == 90)
			{
				return (int)(garmenixGlyphs.Size.Height / 72f * gDpi + 0.999f);
			}
			return (int)(garmenixGlyphs.Size.Width / 72f * gDpi + 0.999f);
		}

		/// <summary>
		/// Returns points from the print-view measurement, with the font size derived by
		/// CellTextParagraph.CalculatePrintViewFontSize and floored at 0.1.
		/// </summary>
		internal static double GetStringWidthPtWithAnglePrintView(string text, Aspose.Cells.Font font, double fontScale, int rotation)
		{
			DataFormatRun dataFormatRun = new DataFormatRun();
			dataFormatRun.Text = text;
			dataFormatRun.Font = font;
			float size = System.Math.Max(0.1f, CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, (float)fontScale));
			FontStyle fontStyle = font.GetFontStyle();
			GlyphsFont font2 = GlyphsFont.FetchFont(dataFormatRun.Font.Name, size, fontStyle);
			GarmenixGlyphs garmenixGlyphs = new GarmenixGlyphs(font2, Color.Black, new System.Drawing.PointF(0f, 0f), dataFormatRun.Text, dataFormatRun.Font.IsSuperscript, dataFormatRun.Font.IsSubscript);
			if (System.Math.Abs(rotation) == 90)
			{
				return garmenixGlyphs.SizePrintView.Height;
			}
			// For other angles the width is projected onto the horizontal axis by the cosine. For
			// 60 degrees that gives about half the width. A rotation of 255 is measured like 0.
			if (rotation != 0 && rotation != 255)
			{
				return (double)garmenixGlyphs.SizePrintView.Width * System.Math.Cos(System.Math.Abs(rotation) / 180f * 3.14f);
			}
			return garmenixGlyphs.SizePrintView.Width;
		}

		/// <summary>
		/// Rounds to the nearest pixel and then adds one. For example, 48.0 px becomes 49 and 47.6
		/// px becomes 49.
		/// </summary>
		internal static int GetStringWidthByFrameworkVersion(string text, Aspose.Cells.Font font, double scaling)
		{
			DataFormatRun dataFormatRun = new DataFormatRun();
			dataFormatRun.Text = text;
			dataFormatRun.Font = font;
			float totalSize = System.Math.Max(0.1f, (float)(dataFormatRun.Font.DoubleSize * scaling));
			FontStyle fontStyle = font.GetFontStyle();
			GlyphsFont font2 = GlyphsFont.FetchFont(dataFormatRun.Font.Name, totalSize, fontStyle);
			GarmenixGlyphs garmenixGlyphs = new GarmenixGlyphs(font2, Color.Black, new System.Drawing.PointF(0f, 0f), dataFormatRun.Text, dataFormatRun.Font.IsSuperscript, dataFormatRun.Font.IsSubscript);
			return (int)(garmenixGlyphs.Size.Width / 72f * gDpi + 0.5) + 1;
		}

		/// <summary>
		/// Unlike the width helpers, this returns the raw glyph size in points with no DPI
		/// conversion or rounding.
		/// </summary>
		internal static SizeF GetStringSize(string text, Aspose.Cells.Font font, double scaling)
		{
			DataFormatRun dataFormatRun = new DataFormatRun();
			dataFormatRun.Text = text;
			dataFormatRun.Font = font;
			float totalSize = System.Math.Max(0.1f, (float)(dataFormatRun.Font.DoubleSize * scaling));
			FontStyle fontStyle = font.GetFontStyle();
			GlyphsFont font2 = GlyphsFont.FetchFont(dataFormatRun.Font.Name, totalSize, fontStyle);
			GarmenixGlyphs garmenixGlyphs = new GarmenixGlyphs(font2, Color.Black, new System.Drawing.PointF(0f, 0f), dataFormatRun.Text, dataFormatRun.Font.IsSuperscript, dataFormatRun.Font.IsSubscript);
			return garmenixGlyphs.Size;
		}

		/// <summary>
		/// Sub- and superscript text is shrunk by CellTextParagraph.gSuperOrSubScriptFontScale
		/// before measuring, and the print-view width is then converted to pixels without rounding.
		/// </summary>
		internal static float GetStringWidthByFrameworkVersionPrintView(string text, Aspose.Cells.Font font, double fontScale)
		{
			DataFormatRun dataFormatRun = new DataFormatRun();
			dataFormatRun.Text = text;
			dataFormatRun.Font = font;
			float size = System.Math.Max(0.1f, CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, (float)fontScale));
			if (font.IsSubscript || font.IsSuperscript)
			{
				size *= CellTextParagraph.gSuperOrSubScriptFontScale;
			}
			FontStyle fontStyle = font.GetFontStyle();
			GlyphsFont font2 = GlyphsFont.FetchFont(dataFormatRun.Font.Name, size, fontStyle);
			return (new GarmenixGlyphs(font2, Color.Black, new System.Drawing.PointF(0f, 0f), dataFormatRun.Text, dataFormatRun.Font.IsSuperscript, dataFormatRun.Font.IsSubscript).SizePrintView.Width / 72f * gDpi);
		}

		/// <summary>
		/// Builds the style bits from the font's flags, in the same way as GetStringWidthWithAngle,
		/// and returns the print-view size in points.
		/// </summary>
		public static SizeF GetTextSize(string text, Aspose.Cells.Font font, float fontScale)
		{
			float size = System.Math.Max(0.1f, CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, fontScale));
			FontStyle fontStyle = (FontStyle)((font.IsBold ? 1 : 0) | (font.IsItalic ? 2 : 0) | (font.IsStrikeout ? 8 : 0) | ((font.Underline != 0) ? 4 : 0));
			GlyphsFont font2 = GlyphsFont.FetchFont(font.Name, size, fontStyle);
			GarmenixGlyphs garmenixGlyphs = new GarmenixGlyphs(font2, Color.Black, new System.Drawing.PointF(0f, 0f), text, font.IsSuperscript, font.IsSubscript);
			return garmenixGlyphs.SizePrintView;
		}

		/// <summary>
		/// Matching is case-insensitive and by substring, so "[Red]0.00" gives red. [red] is
		/// checked before [green], and anything else keeps defaultColor.
		/// </summary>
		private static Color GetColor(string colorString, Color defaultColor)
		{
			if (colorString == null || colorString.Length == 0)
			{
				return defaultColor;
			}
			colorString = colorString.ToLower();
			if (colorString.IndexOf("[red]") >= 0)
			{
				return Color.Red;
			}
			if (colorString.IndexOf("[green]") >= 0)
			{
				return Color.Green;
			}
			return defaultColor;
		}

		/// <summary>
		/// The format string is split on ';' into sections for positive, negative and zero values.
		/// Example: "[Green]0;[Red]0" with -3 picks the second section, red. A zero value needs at
		/// least three sections, otherwise the default is used.
		/// </summary>
		internal static Color GetCustomColor(double val, string customString, Color defaultColor)
		{
			string[] array = customString.Split(';');
			if (array.Length >= 1)
			{
				if (val > 0.0)
				{
					return GetColor(array[0], defaultColor);
				}
				if (val < 0.0 && array.Length >= 2)
				{
					return GetColor(array[1], defaultColor);
				}
				if (System.Math.Abs(val) < 1E-14 && array.Length >= 3)
				{
					return GetColor(array[2], defaultColor);
				}
			}
			return defaultColor;
		}

		/// <summary>
		/// Non-numeric or absent cells always use the font color; only numeric cells can be colored
		/// by their number format.
		/// </summary>
		internal static Color GetFontColor(CellInfo cellInfo)
		{
			Style cellStyle = cellInfo.CellStyle;
			Aspose.Cells.Font font = cellStyle.Font;
			Cell cell = cellInfo.Cell;
			if (cell == null || cellInfo.ValueType != CellValueType.IsNumeric)
			{
				return font.Color;
			}
			switch (cellStyle.Number)
			{
			case 0:
				// Format 0 with a custom string defers to the custom format's color sections,
				// using the cell's double value.
				if (cellStyle.InnerCustom == null || cellStyle.InnerCustom == "")
				{
					return font.Color;
				}
				return GetCustomColor(cell.DoubleValue, cellStyle.InnerCustom, font.Color);
			// These built-in format ids turn the text red only for strictly negative values; zero
			// and positives keep the font color.
			case 6:
			case 8:
			case 38:
			case 40:
				if (!(cell.DoubleValue < 0.0))
				{
					return font.Color;
				}
				return Color.Red;
			default:
				return font.Color;
			}
		}

		/// <summary>
		/// No pattern means no fill at all, reported as Color.Empty rather than the foreground
		/// color.
		/// </summary>
		internal static Color GetBackGroundColor(Style style)
		{
			if (style.Pattern == BackgroundType.None)
			{
				return Color.Empty;
			}
			return style.ForegroundColor;
		}

		/// <summary>
		/// Returns first title row, last title row, first title column and last title column, with
		/// -1 for any part that is not set. Min and max put reversed bounds back in order.
		/// </summary>
		internal static int[] GetPrintTitles(Worksheet worksheet)
		{
			Range[] printRanges = worksheet.InnerPageSetup.GetPrintRanges(true);
			int[] array = new int[4]
			{
				-1,
				-1,
				-1,
				-1
			};
			if (printRanges != null && printRanges.Length != 0)
			{
				if (printRanges[0] != null)
				{
					array[0] = System.Math.Min(printRanges[0].Area.StartRow, printRanges[0].Area.EndRow);
					array[1] = System.Math.Max(printRanges[0].Area.StartRow, printRanges[0].Area.EndRow);
				}
				if (printRanges.Length >= 2 && printRanges[1] != null)
				{
					array[2] = System.Math.Min(printRanges[1].Area.StartColumn, printRanges[1].Area.EndColumn);
					array[3] = System.Math.Max(printRanges[1].Area.StartColumn, printRanges[1].Area.EndColumn);
				}
			}
			return array;
		}

		/// <summary>
		/// One indent level is three space-character widths at the font size, and the total is
		/// multiplied by scale. A zero indent returns 0 without fetching the font.
		/// </summary>
		internal static float CalIndentLevel(int indent, Aspose.Cells.Font font, double scale)
		{
			if (indent != 0)
			{
				TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(font.Name, font.GetFontStyle(), false);
				return tTFont.GetCharWidthPixel(32, (float)font.DoubleSize) * 3f * indent * (float)scale;
			}
			return 0f;
		}

		/// <summary>
		/// There is no extra scale multiplier here, because the font size has already been scaled
		/// by CalculatePrintViewFontSize.
		/// </summary>
		internal static float CalIndentLevelPrintView(int indent, Aspose.Cells.Font font, double fontScale)
		{
			if (indent != 0)
			{
				TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(font.Name, font.GetFontStyle(), false);
				float fontSize = CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, (float)fontScale);
				return tTFont.GetCharWidthPixel(32, fontSize) * 3f * (float)indent;
			}
			return 0f;
		}

		/// <summary>
		/// Room for a cell button is one scaled space width plus 9 scaled units; with no button it
		/// is 0.
		/// </summary>
		internal static float CalButtonIndentPrintView(bool showButton, Aspose.Cells.Font font, double fontScale)
		{
			if (!showButton)
			{
				return 0f;
			}
			TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(font.Name, font.GetFontStyle(), false);
			float fontSize = CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, (float)fontScale);
			return tTFont.GetCharWidthPixel(32, fontSize) + 9f * (float)fontScale;
		}

		/// <summary>
		/// Row labels are measured at least as "999", so rows below 999 share the width of a
		/// three-digit label. Row 1234 measures "1234".
		/// </summary>
		internal static SizeF GetDefaultHeadingsSize(int row, Aspose.Cells.Font font)
		{
			float num = (float)font.DoubleSize;
			FontStyle fontStyle = font.GetFontStyle();
			TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(font.Name, fontStyle, false);
			string text = (row >= 999) ? PalFormatter.IntToStr(row) : "999";
			float num2 = tTFont.GetTextAjustedWidthPoint(text, num);
			// Adds the paragraph gap on both sides plus one extra point.
			num2 = num2 + 2f * LineInParagraph.GetGap(font.Name, num, fontStyle) + 1f;
			// The "|" height is converted to points by multiplying by 72 and dividing by the
			// screen DPI.
			float height = (float)TTFont.GetTextSizePoint(font.Name, num, "|", fontStyle).Height * 72f / gDpi;
			return new SizeF(num2, height);
		}

		/// <summary>
		/// belongedArea is given a placeholder when nothing matches. The loop stops at the first
		/// area starting below rowIdx, so mergedAreas must be ordered by StartRow or later areas
		/// are never checked.
		/// </summary>
		internal static bool IsInMergedArea(int rowIdx, int colIdx, System.Collections.ArrayList mergedAreas, out CellAreas belongedArea)
		{
			belongedArea = new CellAreas(1, 1, 0, 0);
			foreach (CellAreas item in mergedAreas)
			{
				if (rowIdx < item.StartRow)
				{
					break;
				}
				if (rowIdx >= item.StartRow && rowIdx <= item.EndRow && colIdx >= item.StartColumn && colIdx <= item.EndColumn)
				{
					belongedArea = item;
					return true;
				}
			}
			return false;
		}

		internal static double GetRowHeightPoint(Cells cells, int rowIndex)
		{
			return cells.Rows.RowHeightAccessor.GetRowHeightPoint(rowIndex);
		}

		internal static int GetRowHeightPixel(Cells cells, int rowIndex)
		{
			return cells.Rows.RowHeightAccessor.GetRowHeightPixel(rowIndex);
		}

		/// <summary>
		/// An inverted range returns 0 before reaching the accessor; the same guard is repeated in
		/// the other range overloads below.
		/// </summary>
		internal static double GetRowHeightPoint(Cells cells, int startRow, int endRow)
		{
			if (startRow > endRow)
			{
				return 0.0;
			}
			return cells.Rows.RowHeightAccessor.GetRowHeightPoint(startRow, endRow);
		}

		internal static int GetRowHeightPixel(Cells cells, int startRow, int endRow)
		{
			if (startRow > endRow)
			{
				return 0;
			}
			return cells.Rows.RowHeightAccessor.GetRowHeightPixel(startRow, endRow);
		}

		/// <summary>
		/// Column widths come from the accessor in inches and are multiplied by 72 to give points.
		/// </summary>
		internal static double GetColumnWidthPoint(Cells cells, int columnIndex)
		{
			return cells.ColumnWidthAccessor.GetColumnWidthInch(columnIndex) * 72.0;
		}

		internal static double GetColumnWidthPoint(Cells cells, int startColumn, int endColumn)
		{
			if (startColumn > endColumn)
			{
				return 0.0;
			}
			return cells.ColumnWidthAccessor.GetColumnWidthInch(startColumn, endColumn) * 72.0;
		}

		internal static int GetColumnWidthPixel(Cells cells, int columnIndex)
		{
			return cells.ColumnWidthAccessor.GetColumnWidthPixel(columnIndex);
		}

		internal static int GetColumnWidthPixel(Cells cells, int startColumn, int endColumn)
		{
			if (startColumn > endColumn)
			{
				return 0;
			}
			return cells.ColumnWidthAccessor.GetColumnWidthPixel(startColumn, endColumn);
		}

		/// <summary>
		/// Runs are first split by character so each piece can get its own fallback font. A run the
		/// current font can show is left as is.
		/// </summary>
		internal static void ReconstructDataFormatRuns(System.Collections.ArrayList dataFormatRuns, Workbook workbook, bool isCheckBold, TextHandler textHandler)
		{
			CellTextParagraph.SeperateFormatRunsByChar(dataFormatRuns);
			foreach (DataFormatRun dataFormatRun in dataFormatRuns)
			{
				if (!FontConfigsHelper.GetFontCache().IsFontCanShowText(dataFormatRun.Font.Name, dataFormatRun.Font.GetFontStyle(), dataFormatRun.Text, isCheckBold))
				{
					// A fresh font is cloned from the run's font, and DoubleSize is set again
					// explicitly, so only the name changes on the run.
					Aspose.Cells.Font font = new Aspose.Cells.Font(workbook.Worksheets, null, false);
					font.Copy(dataFormatRun.Font, null);
					font.DoubleSize = dataFormatRun.Font.DoubleSize;
					// The text handler's substitute font wins. Only when it gives none is the
					// system font cache searched for a font that has the run's first character.
					string substituteFontName = textHandler.GetSubstituteFontName(dataFormatRun.Font.Name, dataFormatRun.Font.GetFontStyle(), isCheckBold, dataFormatRun.Text);
					if (substituteFontName != null)
					{
						font.SetInternalName(substituteFontName, true, FontSchemeType.None);
						dataFormatRun.Font = font;
						continue;
					}
					Int32Char[] array = Int32CharUtil.Instance.StringToInt32CharArray(dataFormatRun.Text);
					if (array.Length != 0)
					{
						TTFont tTFont = FontConfigsHelper.GetFontCache().FindFont(dataFormatRun.Font.GetFontStyle(), array[0].CharCode);
						if (tTFont != null)
						{
							font.SetInternalName(tTFont.FamilyName, true, FontSchemeType.None);
							dataFormatRun.Font = font;
						}
					}
				}
			}
		}

		/// <summary>
		/// True only for CrossKeep and CrossOverride.
		/// </summary>
		internal static bool IsCross(TextCrossType textCrossType)
		{
			if (textCrossType != TextCrossType.CrossKeep)
			{
				return textCrossType == TextCrossType.CrossOverride;
			}
			return true;
		}

		/// <summary>
		/// The run must resolve to an installed font. If bold is being checked, a requested bold
		/// style needs a font file that is itself bold.
		/// </summary>
		internal static bool IsFontCanShowText(DataFormatRun dfr, bool isCheckBold)
		{
			FontCacheBase fontCache = FontConfigsHelper.GetFontCache();
			FontStyle fontStyle = dfr.Font.GetFontStyle();
			TTFont tTFont = fontCache.GetFont(dfr.Font.fontName, fontStyle, false);
			if (tTFont == null)
			{
				return false;
			}
			if (isCheckBold && (fontStyle & FontStyle.Bold) != 0 && (tTFont.Style & FontStyle.Bold) == 0)
			{
				return false;
			}
			Int32Char[] array = Int32CharUtil.Instance.StringToInt32CharArray(dfr.Text);
			for (int i = 0; i < array.Length; i++)
			{
				int charCode = array[i].CharCode;
				// Line feed and carriage return are ignored, since they are not drawn as glyphs.
				if (charCode == 10 || charCode == 13)
				{
					continue;
				}
				// A missing glyph fails the check unless the font is symbolic and the code point
				// has a remap entry that the font does contain.
				if (!tTFont.Glyphs.ContainsChar(charCode))
				{
					if (!tTFont.IsSymbolic)
					{
						return false;
					}
					if (!gSymbolMap.Contains(charCode))
					{
						return false;
					}
					charCode = (int)gSymbolMap[charCode];
					if (!tTFont.Glyphs.ContainsChar(charCode))
					{
						return false;
					}
					// The remapped code is written back into dfr.Text, so a successful check can
					// change the run's text as a side effect.
					array[i] = new Int32Char(charCode, array[i].IndexInSrc);
					dfr.Text = Int32CharUtil.Instance.Int32CharsToInt16CharString(array);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns a stream positioned at 0. An out-of-range bseId yields the linked file's bytes
		/// for a linked picture, otherwise an empty stream.
		/// </summary>
		internal static MemoryStream WritePictureToStream(ImagePool imagePool, Aspose.Cells.Drawing.Shape shape, int bseId, IShapeWidthHeightUpdater updater, Hashtable picHs)
		{
			MemoryStream memoryStream = new MemoryStream();
			if (bseId < 0 || bseId >= imagePool.Count)
			{
				if (shape.MsoDrawingType == MsoDrawingType.Picture)
				{
					Aspose.Cells.Drawing.Picture picture = (Aspose.Cells.Drawing.Picture)shape;
					if (picture.LinkToFile && picture.InternalSourceFullName != null)
					{
						System.IO.Stream stream = picture.GetStream();
						if (stream != null)
						{
							PalStreamUtil.CopyStream(stream, memoryStream);
							memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
							return memoryStream;
						}
					}
				}
				memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
				return memoryStream;
			}
			// Picture data is built only when the cache has no entry for this id. Cached streams
			// are returned as the same instance, rewound.
			if (picHs == null || picHs[bseId] == null)
			{
				AbstractRefImage pic = imagePool[bseId];
				Aspose.Cells.Drawing.PictureData picture2 = PictureDataList.GetPicture(pic);
				if (picture2.Data != null)
				{
					Aspose.Cells.Drawing.Picture picture3 = (Aspose.Cells.Drawing.Picture)shape;
					Aspose.Cells.Drawing.MsoFormatPicture formatPicture = shape.FormatPicture;
					double leftCrop = formatPicture.LeftCrop;
					double rightCrop = formatPicture.RightCrop;
					double topCrop = formatPicture.TopCrop;
					double bottomCrop = formatPicture.BottomCrop;
					// Image effects are applied only when no side is cropped and at least one
					// effect differs from its neutral value. Brightness and contrast of 0,
					// temperature 6500, saturation 100000, no duotone and no gray or bi-level mode
					// are all neutral.
					if (leftCrop + rightCrop + topCrop + bottomCrop == 0.0 && (formatPicture.InnertBrightness != 0.0 || formatPicture.Contrast != 0.0 || formatPicture.ColorTemperature != 6500 || formatPicture.Saturation != 100000 || formatPicture.Duotone != null || formatPicture.IsGray || formatPicture.IsBiLevel))
					{
						System.Drawing.Image imageFromPicture = UtilDrawing.GetImageFromPicture(picture3);
						if (formatPicture.IsGray && formatPicture.IsBiLevel)
						{
							// Threshold is scaled from the 0–100000 range to 0–255. For example,
							// 50000 gives 127.5, which truncates to 127.
							int threshold = (int)(formatPicture.Threshold / 100000f * 255f);
							imageFromPicture = ReplaceImage(imageFromPicture, UtilDrawing.GetImageColorPixelGray(imageFromPicture, shape.Width, shape.Height, true, threshold));
						}
						// Gray runs again even after the bi-level pass, with a fixed cutoff of
						// 127.
						if (formatPicture.IsGray)
						{
							imageFromPicture = ReplaceImage(imageFromPicture, UtilDrawing.GetImageColorPixelGray(imageFromPicture, shape.Width, shape.Height, false, 127));
						}
						if (formatPicture.InnertBrightness != 0.0)
						{
							imageFromPicture = ReplaceImage(imageFromPicture, UtilDrawing.GetImageColorPixelFlashligt(imageFromPicture, imageFromPicture.Width, imageFromPicture.Height, formatPicture.InnertBrightness));
						}
						if (formatPicture.Contrast != 0.0)
						{
							imageFromPicture = ReplaceImage(imageFromPicture, UtilDrawing.GetImageContrast(imageFromPicture, imageFromPicture.Width, imageFromPicture.Height, formatPicture.Contrast));
						}
						if (formatPicture.Saturation != 100000 || formatPicture.ColorTemperature != 6500)
						{
							imageFromPicture = ReplaceImage(imageFromPicture, UtilDrawing.GetImageByColorSaturationAndTemperature(imageFromPicture, imageFromPicture.Width, imageFromPicture.Height, formatPicture.Saturation, formatPicture.ColorTemperature));
						}
						// Duotone is applied only when both of its colors resolve to non-empty
						// display colors for this workbook.
						if (formatPicture.Duotone != null)
						{
							System.Drawing.Color displayColor = formatPicture.Duotone[0].GetDisplayColor(shape.Worksheet.Workbook);
							System.Drawing.Color displayColor2 = formatPicture.Duotone[1].GetDisplayColor(shape.Worksheet.Workbook);
							if (!displayColor.IsEmpty && !displayColor2.IsEmpty)
							{
								imageFromPicture = ReplaceImage(imageFromPicture, UtilDrawing.GetImageByDuotone(imageFromPicture, displayColor, displayColor2));
							}
						}
						// The effect-processed image is always written as PNG.
						imageFromPicture.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
						imageFromPicture.Dispose();
					}
					else
					{
						if (picture3.SignatureLine != null)
						{
							UtilDrawing.AppendDigitalSignatureToImage(picture3, memoryStream, true);
						}
						else
						{
							byte[] array = picture2.Data;
							// Metafile types that ImageHelper flags are rasterized to PNG first;
							// other data is written unchanged.
							if (ImageHelper.IfNeedToPng(picture2.Type))
							{
								array = ImageHelper.MetafileToPng(picture2.Data, picture2.Type);
							}
							memoryStream.Write(array, 0, array.Length);
						}
					}
					memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
					Aspose.Cells.Drawing.ImageType imageType = ImageHelper.GetImageType(memoryStream);
					// EMF and WMF streams are returned directly, without standardizing or caching.
					if (imageType == Aspose.Cells.Drawing.ImageType.Emf || imageType == Aspose.Cells.Drawing.ImageType.Wmf)
					{
						return memoryStream;
					}
					MemoryStream memoryStream2 = StandardizeImage(memoryStream, imageType, shape, updater);
					if (picHs != null)
					{
						picHs[bseId] = memoryStream2;
					}
					return memoryStream2;
				}
			}
			if (picHs != null && picHs[bseId] != null)
			{
				memoryStream = (MemoryStream)picHs[bseId];
			}
			memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
			return memoryStream;
		}

		/// <summary>
		/// Decodes the stream, optionally converts it to bitonal, reports the decoded size to the
		/// updater, and re-encodes it into a new stream positioned at 0.
		/// </summary>
		internal static MemoryStream StandardizeImage(MemoryStream imageSteam, Aspose.Cells.Drawing.ImageType it, Aspose.Cells.Drawing.Shape shape, IShapeWidthHeightUpdater updater)
		{
			System.Drawing.Image image = null;
			bool needToTransparentWhiteBackground = false;
			if (it == Aspose.Cells.Drawing.ImageType.Gif)
			{
				// GIFs are decoded with the custom GifDecoder and, like bitonal images, are later
				// written with their white background made transparent.
				GifDecoder gifDecoder = new GifDecoder();
				image = gifDecoder.ReadImage(imageSteam);
				needToTransparentWhiteBackground = true;
			}
			else
			{
				image = System.Drawing.Image.FromStream(imageSteam);
			}
			if (shape != null && shape.FormatPicture.IsBiLevel)
			{
				// The bitonal conversion works on a Bitmap copy. If it throws, that copy is kept
				// instead of the disposed original.
				Bitmap bitmap = new Bitmap(image);
				try
				{
					image.Dispose();
					image = ReplaceImage(bitmap, UtilDrawing.ConvertToBitonal(bitmap));
					needToTransparentWhiteBackground = true;
				}
				catch
				{
					image = bitmap;
				}
			}
			if (updater != null)
			{
				updater.SetPicWidthHeight(image.Width, image.Height);
			}
			MemoryStream memoryStream = new MemoryStream();
			// Images under 8 pixels on either side always go through the standard bitmap
			// conversion, whatever their format.
			if (image.Width < 8 || image.Height < 8)
			{
				ImageUtil.ConvertToStandBitmap(image, memoryStream);
			}
			else if (needToTransparentWhiteBackground)
			{
				ImageUtil.ConvertToBitmapNoBackground(image, memoryStream);
			}
			else
			{
				switch (image.PixelFormat)
				{
				// 32bpp RGB is re-encoded as JPEG at quality 75. 32bpp ARGB and 24bpp RGB keep
				// their original encoded bytes, and all other formats become bitmaps without a
				// background.
				case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
					ImageUtil.SaveImageToJpeg(image, memoryStream, 75);
					break;
				case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
				case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
					imageSteam.Seek(0L, System.IO.SeekOrigin.Begin);
					PalStreamUtil.CopyStream(imageSteam, memoryStream);
					break;
				default:
					ImageUtil.ConvertToBitmapNoBackground(image, memoryStream);
					break;
				}
			}
			image.Dispose();
			memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
			return memoryStream;
		}

		/// <summary>
		/// Disposes oldImage unless the effect returned the same object, so each step in a chain of
		/// effects releases the image it replaced.
		/// </summary>
		private static System.Drawing.Image ReplaceImage(System.Drawing.Image oldImage, System.Drawing.Image newImage)
		{
			if (!object.ReferenceEquals(oldImage, newImage))
			{
				oldImage.Dispose();
			}
			return newImage;
		}
	}
}

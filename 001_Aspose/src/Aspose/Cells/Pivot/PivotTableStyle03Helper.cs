/*
 * Builds the individual cell Style objects that lay out pivot table areas for each named format
 * family: Table1 to Table10, Classic, None and Report1 to Report10, plus a few shared helpers.
 * Each factory takes the WorksheetCollection, constructs a new Style bound to it, sets some mix of
 * font, solid fill, alignment, rotation, indent and borders, and returns it. No state is kept
 * between calls, so every call hands back a separate object the caller can change without touching
 * any other result. Borders go through SetReadBorder with a side number, a line-style name,
 * ColorType.RGB, a packed ARGB int and a trailing 0. The side numbers match the constants declared
 * at the top. A few factories return another factory's result instead of building their own, so
 * edits to the target reach every alias.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.OpenXML;
using System.Drawing;

namespace Aspose.Cells.Pivot
{
    internal class PivotTableStyle03Helper
    {
        /// <summary>
        /// Names for the side numbers that SetReadBorder receives as literals throughout this
        /// class: 0 bottom, 3 left, 4 right, 5 top, 7 horizontal, 8 vertical. Reading a call such
        /// as SetReadBorder(5, ...) means the top side.
        /// </summary>
        internal const int BottomBorder = 0;
        internal const int LeftBorder = 3;
        internal const int RightBorder = 4;
        internal const int TopBorder = 5;
        internal const int HorizonBorder = 7;
        internal const int VerticalBorder = 8;
        /// <summary>
        /// Sets only the italic flag. Font size, color, fill, alignment and every border stay
        /// exactly as a freshly constructed Style leaves them.
        /// </summary>
        internal static Style CreateStyleItalicFont(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsItalic = true;
			return style;
		}
		/// <summary>
		/// Sets only centered horizontal alignment. It carries no font, fill or border settings, so
		/// any of those must come from another style.
		/// </summary>
		internal static Style CreateStyleCenterAlignment(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.HorizontalAlignment = TextAlignmentType.Center;
			return style;
		}
		/// <summary>
		/// Left-aligns a row subheading, or right-aligns it when rightToLeft is true, and applies
		/// an indent level when one is asked for. Example: indent 2 with rightToLeft false gives
		/// Left alignment and IndentLevel 2. Indent 0 with rightToLeft true gives Right alignment
		/// and the constructor's indent.
		/// </summary>
		internal static Style CreateStyleRowSubHeadingIndent(WorksheetCollection sheets, int indent, bool rightToLeft)
		{
			Style style = new Style(sheets);
			// The text is anchored on the side that matches reading direction, so the same indent
			// value pushes text away from the left edge in one layout and from the right edge in
			// the other.
			if (rightToLeft)
			{
				style.HorizontalAlignment = TextAlignmentType.Right;
			}
			else
			{
				style.HorizontalAlignment = TextAlignmentType.Left;
			}
			// Zero and negative values skip the assignment entirely, so IndentLevel keeps whatever
			// the new Style starts with rather than being forced to 0 or set to a negative level.
			if (indent > 0)
			{
				style.IndentLevel = indent;
			}
			return style;
		}
		/// <summary>
		/// Thin black lines on left, right, top and bottom. CreateCommonHeaderRowBorder and
		/// CreateCommonHeaderCellBorder build the same four sides, but as separate code, so editing
		/// one of the three leaves the others unchanged.
		/// </summary>
		internal static Style CreateCommonFirstColumnBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			// Color.Black.ToArgb() packs black into the int color argument. Every SetReadBorder
			// call in this class pairs it with ColorType.RGB and ends with the argument 0.
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Gives the same four thin black sides as CreateCommonFirstColumnBorder. It is kept as its
		/// own factory so the header row can diverge independently.
		/// </summary>
		internal static Style CreateCommonHeaderRowBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// A third copy of the four-sided thin black box, built separately from the two factories
		/// above.
		/// </summary>
		internal static Style CreateCommonHeaderCellBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}


		/// <summary>
		/// Only the left side gets a thin black line. Right, top and bottom are never passed to
		/// SetReadBorder.
		/// </summary>
		internal static Style CreateStyleCommonLeftColumnBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Only the bottom side gets a thin black line. The same result is also produced by
		/// CreateStyleRowSubHeadingBottomBorderStyle further down.
		/// </summary>
		internal static Style CreateStyleCommonBottomBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right side plus side 7 (HorizonBorder). Left, top and bottom are not set.
		/// CreateStyleTable2PageLabel builds the identical pair.
		/// </summary>
		internal static Style CreateStyleTable1PageLabel(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// White bold text on a solid black fill, with no borders. CreateStyleTable1RowHeader0
		/// returns this same construction through delegation.
		/// </summary>
		internal static Style CreateStyleTable1ColumnHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.Color = Color.White;
			style.Font.IsBold = true;
			// The Solid pattern is set before ForegroundColor. Together they give the cell a solid
			// fill in that color, which is what the white font is drawn against.
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			return style;
		}
		/// <summary>
		/// Four thin black sides with no font change. It matches CreateStyleTable1Whole exactly,
		/// and CreateStyleTable1ColumnHeading2 adds only bold to it.
		/// </summary>
		internal static Style CreateStyleTable1ColumnHeading1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Same four thin black sides as ColumnHeading1, with the bold font flag added.
		/// </summary>
		internal static Style CreateStyleTable1ColumnHeading2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold 9-point text centered horizontally, with no fill and no borders.
		/// CreateStyleTable10ColumnHeaderLast builds the same combination separately.
		/// </summary>
		internal static Style CreateStyleTable1ColumnHeaderLast(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			// Size is given in points. It is the only place in the Table1 family where the font
			// size changes.
			style.Font.Size = 9;
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			return style;
		}
		/// <summary>
		/// Four thin black sides around the whole area. The same box appears under several other
		/// names in this class, each built independently.
		/// </summary>
		internal static Style CreateStyleTable1Whole(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Left and top are passed the "none" line style, while right and bottom get thin black
		/// lines. The returned style therefore carries entries for all four sides.
		/// </summary>
		internal static Style CreateStyleTable1FirstHeaderCellStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Returns whatever CreateStyleTable1ColumnHeader0 builds. Each call still gets a new
		/// instance, but any edit to ColumnHeader0 also changes the row header.
		/// </summary>
		internal static Style CreateStyleTable1RowHeader0(WorksheetCollection sheets)
		{
			return PivotTableStyle03Helper.CreateStyleTable1ColumnHeader0(sheets);
		}
		/// <summary>
		/// With isTable false the method returns a Style with nothing set at all. With isTable true
		/// it returns the four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable1RowHeading1(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			// Only the isTable path draws a box. Non-table layouts get an untouched style, so
			// their row headings show no borders from this factory.
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Bold is applied in both cases. The four thin black sides are added only when isTable is
		/// true, so a false argument yields a bold-only style.
		/// </summary>
		internal static Style CreateStyleTable1RowHeading2(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Same body as CreateStyleTable1RowHeading1: no properties when isTable is false, four
		/// thin black sides when it is true.
		/// </summary>
		internal static Style CreateStyleTable1RowHeading3(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Bold text inside four thin black sides. CreateStyleTable1RowTitle, by contrast, sets
		/// bold alone.
		/// </summary>
		internal static Style CreateStyleTable1ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold only. No borders, fill or alignment are set, unlike the Table1 column title.
		/// </summary>
		internal static Style CreateStyleTable1RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Thin black left and right sides only. Top and bottom are left unset, which lets subtotal
		/// columns sit between other rows without their own horizontal rules.
		/// </summary>
		internal static Style CreateStyleTable1ColumnSubtotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Passes "none" for side 8 (VerticalBorder) and sets nothing else. The result is a style
		/// that only states that side.
		/// </summary>
		internal static Style CreateStyleCleanRowSubTotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Passes "none" for side 7 (HorizonBorder) and nothing else. It is the horizontal
		/// counterpart of CreateStyleCleanRowSubTotal.
		/// </summary>
		internal static Style CreateStyleCleanColumnSubTotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(7, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// White bold text on a solid black fill. Left and right are "none" and the bottom is thin
		/// black, while the top is never set.
		/// </summary>
		internal static Style CreateStyleTable1RowSubtotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.Color = Color.White;
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with thin black top and bottom. Left and right are left unset.
		/// </summary>
		internal static Style CreateStyleTable1RowSubtotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Same thin black top and bottom as RowSubtotal2, but without bold.
		/// </summary>
		internal static Style CreateStyleTable1RowSubtotal3(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Passes "none" for left, right and side 8 (VerticalBorder). Top and bottom are never set.
		/// </summary>
		internal static Style CreateStyleTable1Blank(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides for the grand total column, with no font or fill changes.
		/// </summary>
		internal static Style CreateStyleTable1GrandTotalColumn(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text in four thin black sides. It differs from CreateStyleTable1GrandTotalColumn
		/// only by the bold flag.
		/// </summary>
		internal static Style CreateStyleTable1GrandTotalRow(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top side only. Every numbered Table family and Classic has a
		/// SubHeading1BorderStyle factory that builds this same single line.
		/// </summary>
		internal static Style CreateStyleTable1SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right side plus side 7, identical to CreateStyleTable1PageLabel but built
		/// separately.
		/// </summary>
		internal static Style CreateStyleTable2PageLabel(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right, top and bottom. The left side is not set, which is the difference from
		/// the Common first-column box.
		/// </summary>
		internal static Style CreateStyleTable2FirstColumnBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Same three sides as CreateStyleTable2FirstColumnBorder: right, top and bottom, with no
		/// left line.
		/// </summary>
		internal static Style CreateStyleTable2HeaderRowBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top line only, matching the other SubHeading1BorderStyle factories.
		/// </summary>
		internal static Style CreateStyleTable2SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Three thin black sides: right, top and bottom. Unlike the Table1 and Table3 whole-table
		/// boxes, the left side is absent here.
		/// </summary>
		internal static Style CreateStyleTable2Whole(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text. Left, right and top are passed "none" and only the bottom gets a thin black
		/// line.
		/// </summary>
		internal static Style CreateStyleTable2ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with thin black lines on all four outer sides plus side 8 (VerticalBorder),
		/// making five sides in total.
		/// </summary>
		internal static Style CreateStyleTable2RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Left and top are "none" and the bottom is thin black. Unlike the Table1 version, the
		/// right side is never passed to SetReadBorder.
		/// </summary>
		internal static Style CreateStyleTable2FirstHeaderCellStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold font in RGB (51, 51, 153) over a solid RGB (192, 192, 192) fill, with no borders.
		/// </summary>
		internal static Style CreateStyleTable2ColumnHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			// Color.FromArgb with three arguments builds an opaque color, since alpha is 255 for
			// that overload.
			style.Font.Color = Color.FromArgb(51, 51, 153);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
		}
		/// <summary>
		/// Four thin black sides with no font change.
		/// </summary>
		internal static Style CreateStyleTable2ColumnHeading1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides plus bold, the same relation to ColumnHeading1 as in the Table1
		/// family.
		/// </summary>
		internal static Style CreateStyleTable2ColumnHeading2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left and right only, matching CreateStyleTable1ColumnSubtotal.
		/// </summary>
		internal static Style CreateStyleTable2ColumnSubtotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold 11-point font in RGB (51, 51, 153) on a solid RGB (192, 192, 192) fill, closed by a
		/// thick black bottom line. This is the Table2 column header look with size and a bottom
		/// rule added.
		/// </summary>
		internal static Style CreateStyleTable2RowHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.FromArgb(51, 51, 153);
			style.Font.Size = 11;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Returns an empty Style when isTable is false, and four thin black sides when it is true.
		/// </summary>
		internal static Style CreateStyleTable2RowHeading1(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Always bold. The four thin black sides are added only when isTable is true.
		/// </summary>
		internal static Style CreateStyleTable2RowHeading2(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Bold white 11-point text on a solid RGB (102, 102, 153) fill. The bottom is thick black
		/// and side 8 (VerticalBorder) is "none".
		/// </summary>
		internal static Style CreateStyleTable2RowSubtotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.White;
			style.Font.Size = 11;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(102, 102, 153);
			style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text on a solid RGB (192, 192, 192) fill with thin black top and bottom lines.
		/// </summary>
		internal static Style CreateStyleTable2RowSubtotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top and bottom with no font or fill changes.
		/// </summary>
		internal static Style CreateStyleTable2RowSubtotal3(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold RGB (102, 102, 153) font on a solid RGB (192, 192, 192) fill. Left is thin, bottom
		/// is thick, and sides 7 and 8 are "none"; right and top are never set.
		/// </summary>
		internal static Style CreateStyleTable2GrandTotalRow(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.FromArgb(102, 102, 153);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides for the Table2 grand total column.
		/// </summary>
		internal static Style CreateStyleTable2GrandTotalColumn(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides for the Table3 whole-table area.
		/// </summary>
		internal static Style CreateStyleTable3WholeTable(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right side only. Unlike the Table1 and Table2 page labels, side 7 is not
		/// added.
		/// </summary>
		internal static Style CreateStyleTable3PageLabel(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black right, top and bottom, with the left side left unset.
		/// </summary>
		internal static Style CreateStyleTable3FirstColumnBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold centered text. Top and right are "none" and the bottom is thin black. The left side
		/// is not touched.
		/// </summary>
		internal static Style CreateStyleTable3HeaderCell(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold centered text with thin black lines on all six sides this class uses: left, right,
		/// top, bottom, horizontal (7) and vertical (8).
		/// </summary>
		internal static Style CreateStyleTable3RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold centered text. Right and top are "none" and the bottom is thin black, while the
		/// left side is not set.
		/// </summary>
		internal static Style CreateStyleTable3ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold centered text inside four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable3ColumnHeading1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold 11-point text with no borders or fill.
		/// </summary>
		internal static Style CreateStyleTable3RowHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Size = 11;
			return style;
		}
		/// <summary>
		/// Bold text with a medium black bottom line. The "medium" weight is heavier than the
		/// "thin" lines used for most boxes here.
		/// </summary>
		internal static Style CreateStyleTable3RowSubTotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Medium black bottom line without bold.
		/// </summary>
		internal static Style CreateStyleTable3RowSubTotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold white text on a solid RGB (51, 51, 51) fill, with no alignment change.
		/// </summary>
		internal static Style CreateStyleTable3ColumnStripeTitleStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(51, 51, 51);
			return style;
		}
		/// <summary>
		/// White italic centered text on the same RGB (51, 51, 51) fill used by the stripe title.
		/// </summary>
		internal static Style CreateStyleTable3ColumnStripeDataStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.Color = Color.White;
			style.Font.IsItalic = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(51, 51, 51);
			return style;
		}
		/// <summary>
		/// Same white italic text and RGB (51, 51, 51) fill as the stripe data style, but without
		/// centering, so totals keep the default alignment.
		/// </summary>
		internal static Style CreateStyleTable3ColumnStripeDataTotalStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.Color = Color.White;
			style.Font.IsItalic = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(51, 51, 51);
			return style;
		}
		/// <summary>
		/// Thick black left side only, the heaviest single line among the Table3 factories.
		/// </summary>
		internal static Style CreateStyleTable3ColumnStripeBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with medium black top and bottom lines.
		/// </summary>
		internal static Style CreateStyleTable3GrandRowTotalStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(5, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable3SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left side and medium black bottom.
		/// </summary>
		internal static Style CreateStyleTable3SubHeadingLastBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable3RowSubHeadingLeftBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with a thin black left side.
		/// </summary>
		internal static Style CreateStyleTable3GrandTotalColumnHeaderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left side with no font change. It differs from the grand total column header
		/// only by the missing bold.
		/// </summary>
		internal static Style CreateStyleTable3GrandTotalColumnStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides for the Table4 whole-table area.
		/// </summary>
		internal static Style CreateStyleTable4WholeTable(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right side only, like CreateStyleTable3PageLabel.
		/// </summary>
		internal static Style CreateStyleTable4PageLabel(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text. Left, right and top are "none" and the bottom is thin black, so every outer
		/// side is stated.
		/// </summary>
		internal static Style CreateStyleTable4HeaderCell(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold text with thin black lines on all six sides, including horizontal (7) and vertical
		/// (8).
		/// </summary>
		internal static Style CreateStyleTable4RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text. Right and top are "none", the bottom is thin black, and the left is never
		/// set.
		/// </summary>
		internal static Style CreateStyleTable4ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(4, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold centered text inside four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable4ColumnHeading1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text on a solid RGB (255, 255, 204) fill, boxed by four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable4RowHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(255, 255, 204);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold italic text on the same RGB (255, 255, 204) fill, with a thin top and a thick
		/// bottom.
		/// </summary>
		internal static Style CreateStyleTable4RowSubTotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.IsItalic = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(255, 255, 204);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with thin black top and bottom, and no fill.
		/// </summary>
		internal static Style CreateStyleTable4RowSubTotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black line on side 8 (VerticalBorder) only.
		/// </summary>
		internal static Style CreateStyleTable4BlankStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(8, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text on the RGB (255, 255, 204) fill with a thin top and thick bottom. Side 8 is
		/// set to "none".
		/// </summary>
		internal static Style CreateStyleTable4GrandRowTotalStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(255, 255, 204);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold only, with no borders. CreateStyleTable4GrandTotalColumnStyle supplies the left
		/// line for the cells below it.
		/// </summary>
		internal static Style CreateStyleTable4GrandTotalColumnHeaderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
            return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable4GrandTotalColumnStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold only. Unlike the RowHeading factories of other families, it takes no isTable
		/// argument and never draws borders.
		/// </summary>
		internal static Style CreateStyleTable4RowHeading2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Solid RGB (192, 192, 192) fill with no font or border change.
		/// </summary>
		internal static Style CreateStyleTable4ColumnStripeStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			return style;
		}
		/// <summary>
		/// Same RGB (192, 192, 192) fill as the stripe style, plus right alignment for data values.
		/// </summary>
		internal static Style CreateStyleTable4ColumnStripeDataStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.HorizontalAlignment = TextAlignmentType.Right;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable4LeftBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable4SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black lines on all six sides, including horizontal (7) and vertical (8).
		/// CreateStyleTable5PageValue returns this same construction.
		/// </summary>
		internal static Style CreateStyleTable5PageLabel(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Delegates to CreateStyleTable5PageLabel, so page values and labels stay identical; each
		/// call still gets its own instance.
		/// </summary>
		internal static Style CreateStyleTable5PageValue(WorksheetCollection sheets)
		{
			return PivotTableStyle03Helper.CreateStyleTable5PageLabel(sheets);
		}
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleTable5HeaderCell(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable5ColumnSubTotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold 12-point text rotated by 90 via RotationAngle, with no borders.
		/// </summary>
		internal static Style CreateStyleTable5ColumnHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Size = 12;
			style.RotationAngle = 90;
			return style;
		}
		/// <summary>
		/// Thin black left and bottom only; right and top are not set.
		/// </summary>
		internal static Style CreateStyleTable5ColumnHeader1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text inside four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable5ColumnHeader2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// White bold text on a solid black fill. It builds the same combination as
		/// CreateStyleTable1ColumnHeader0, written out separately.
		/// </summary>
		internal static Style CreateStyleTable5ColumnHeaderLast(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.Color = Color.White;
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			return style;
		}
		/// <summary>
		/// Bold text with a medium black bottom line.
		/// </summary>
		internal static Style CreateStyleTable5RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleTable5ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Bold only, identical to the Table5 column title but kept as its own factory.
		/// </summary>
		internal static Style CreateStyleTable5RowSubHeading1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Bold text with thin black left and top lines.
		/// </summary>
		internal static Style CreateStyleTable5RowSubTotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left and top lines without bold.
		/// </summary>
		internal static Style CreateStyleTable5RowSubTotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Turns the CellBorderType into its line-style name through
		/// OpenXMLUtil.BorderLineStyleToString and applies it to the left side in black. This lets
		/// the caller choose the weight that the other factories hard-code as a literal.
		/// </summary>
		internal static Style CreateStyleTable5LeftBorderStyle(WorksheetCollection sheets, CellBorderType linType)
		{
			Style style = new Style(sheets);
            style.SetReadBorder(3, OpenXMLUtil.BorderLineStyleToString(linType), ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Medium black left and right sides.
		/// </summary>
		internal static Style CreateStyleTable5GrandTotalColumnStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with a thin left side, a thick top and a thin bottom. The right side is not
		/// set.
		/// </summary>
		internal static Style CreateStyleTable5GrandTotalRowStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Passes "none" for the bottom side only.
		/// </summary>
		internal static Style CreateStyleTable5CleanLastColumnheadingBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(0, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Italic only.
		/// </summary>
		internal static Style CreateStyleTable5LastRowheadingFont(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
            style.Font.IsItalic = true;
			return style;
		}
		/// <summary>
		/// Four thin sides in RGB (128, 128, 128) rather than black. This is the first family in
		/// this class to use a non-black border color.
		/// </summary>
		internal static Style CreateStyleTable6WholeTable(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			// The gray color is packed with ToArgb() on the spot, the same way Color.Black is used
			// elsewhere.
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides. Unlike the Table6 whole-table box, this one stays black.
		/// </summary>
		internal static Style CreateStyleTable6Page(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin left, top and bottom in RGB (128, 128, 128), with the right side in black. The
		/// color differs per side.
		/// </summary>
		internal static Style CreateStyleTable6FirstColumn(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin RGB (128, 128, 128) left, right and top lines, with the bottom left unset.
		/// </summary>
		internal static Style CreateStyleTable6HeaderCell(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black bottom and right. It is set bottom first, but no other call in the method
		/// depends on that order.
		/// </summary>
		internal static Style CreateStyleTable6RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with a thin RGB (128, 128, 128) top line over a solid RGB (128, 128, 0) fill.
		/// </summary>
		internal static Style CreateStyleTable6ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(128, 128, 0);
			return style;
		}
		/// <summary>
		/// Bold font in RGB (128, 128, 0) on a solid RGB (51, 51, 0) fill, with no borders.
		/// </summary>
		internal static Style CreateStyleTable6ColumnHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.FromArgb(128, 128, 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(51, 51, 0);
			return style;
		}
		/// <summary>
		/// Thin black left and right sides.
		/// </summary>
		internal static Style CreateStyleTable6ColumnSubtotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Passes "none" for the left side only.
		/// </summary>
		internal static Style CreateStyleTable6CleanColumnSubtotalHeader(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right side only.
		/// </summary>
		internal static Style CreateStyleTable6RowSubHeading(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text on a solid RGB (128, 128, 0) fill, with no borders.
		/// </summary>
		internal static Style CreateStyleTable6RowSubTotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(128, 128, 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides with no font change.
		/// </summary>
		internal static Style CreateStyleTable6RowSubTotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable6SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin left and right in RGB (128, 0, 0).
		/// </summary>
		internal static Style CreateStyleTable6GrandTotalColumnStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with a thick top and a thin bottom, both in RGB (128, 0, 0).
		/// </summary>
		internal static Style CreateStyleTable6GrandTotalRowStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(5, "thick", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin left side in RGB (128, 0, 0). CreateStyleTable6ColumnBorderStyle is the same line
		/// in black.
		/// </summary>
		internal static Style CreateStyleTable6ColumnColorBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable6ColumnBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left and right sides.
		/// </summary>
		internal static Style CreateStyleTable6BlankStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black left, right, top, horizontal (7) and bottom.
		/// </summary>
		internal static Style CreateStyleTable7Page(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(7, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleTable7HeaderCell(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Bold white text on a solid black fill. The left is medium black and the right, top and
		/// bottom are thin black.
		/// </summary>
		internal static Style CreateStyleTable7RowTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.White;
			style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			
			return style;
		}
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleTable7ColumnTitle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			return style;
		}
		/// <summary>
		/// Solid RGB (192, 192, 192) fill with no font or border change.
		/// </summary>
		internal static Style CreateStyleTable7ColumnHeader0(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			return style;
		}
		/// <summary>
		/// Bold text with a thin black bottom line.
		/// </summary>
		internal static Style CreateStyleTable7ColumnSubHeading(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold white text on a solid black fill, the same combination as the Table1 and Table5
		/// header variants.
		/// </summary>
		internal static Style CreateStyleTable7ColumnHeaderLast(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.White;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.Black;
			return style;
		}
		/// <summary>
		/// Bold text on a solid RGB (192, 192, 192) fill with a thin black bottom line.
		/// </summary>
		internal static Style CreateStyleTable7RowSubTotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			return style;
		}
		/// <summary>
		/// Bold text with thin black right, top and bottom; the left is not set.
		/// </summary>
		internal static Style CreateStyleTable7RowSubTotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black right, top and bottom without bold.
		/// </summary>
		internal static Style CreateStyleTable7RowSubTotal3(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Always bold. isTable adds thin black left, right and top, but unlike the Table1 and
		/// Table2 versions the bottom is never set.
		/// </summary>
		internal static Style CreateStyleTable7RowHeading1(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// isTable adds thin black left, right and top with no bottom. A false argument yields an
		/// empty Style.
		/// </summary>
		internal static Style CreateStyleTable7RowHeading2(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Bold centered text with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleTable7GrandTotalColumnHeader(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Medium black left and right sides with centered text.
		/// </summary>
		internal static Style CreateStyleTable7GrandTotalColumn(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.HorizontalAlignment = TextAlignmentType.Center;
			return style;
		}
		/// <summary>
		/// Medium black left and thin black right.
		/// </summary>
		internal static Style CreateStyleTable7GrandTotalRowHeader(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text with medium black top, bottom and right. The left side is not set.
		/// </summary>
		internal static Style CreateStyleTable7GrandTotalRow(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(5, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Medium black left side only.
		/// </summary>
		internal static Style CreateStyleTable7ColumnBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable7SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Passes "none" for the left side only.
		/// </summary>
		internal static Style CreateStyleTable7CleanLastSubHeadingBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable7LeftBorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Left is "none", while top and bottom get medium black lines.
		/// </summary>
		internal static Style CreateStyleTable7BlankStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable8Page(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold RGB (128, 0, 0) font with thin left, right, top and vertical (8) lines in the same
		/// color, while the bottom stays black.
		/// </summary>
		internal static Style CreateStyleTable8RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 0, 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
            style.SetReadBorder(8, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
       
        /// <summary>
        /// Bold 12-point RGB (128, 128, 0) text rotated by 90 and left-aligned. The top line is RGB
        /// (128, 0, 0) and the other three sides are thin black.
        /// </summary>
        internal static Style CreateStyleTable8ColumnHeader1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.FromArgb(128, 128, 0);
			style.Font.Size = 12;
			style.RotationAngle = 90;
			style.HorizontalAlignment = TextAlignmentType.Left;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Same rotated header as CreateStyleTable8ColumnHeader1, except the font color is set to
		/// RGB (0, 0, 0). Both keep the RGB (128, 0, 0) top line.
		/// </summary>
		internal static Style CreateStyleTable8ColumnHeader1NoColor(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Color = Color.FromArgb(0, 0, 0);
			style.Font.Size = 12;
			style.RotationAngle = 90;
			style.HorizontalAlignment = TextAlignmentType.Left;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable8ColumnHeader2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Black font and left alignment with no borders. It gives column subtotals a plain black
		/// font in place of any colored one.
		/// </summary>
		internal static Style CreateStyleTable8CleanColumnSubTotalFontColor(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.Color = Color.Black;
			style.HorizontalAlignment = TextAlignmentType.Left;
			return style;
		}
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleTable8ColumnSubtotal(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold text on a solid RGB (192, 192, 192) fill. Left is "none", the bottom is thin black
		/// and side 8 is "none".
		/// </summary>
		internal static Style CreateStyleTable8RowSubTotal1(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			return style;
		}
		/// <summary>
		/// Bold text with thin black right, top and bottom.
		/// </summary>
		internal static Style CreateStyleTable8RowSubTotal2(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}

		/// <summary>
		/// Returns an empty Style when isTable is false. Otherwise it sets thin black left, right
		/// and top, leaving the bottom unset.
		/// </summary>
		internal static Style CreateStyleTable8RowHeading1(WorksheetCollection sheets, bool isTable)
		{
			Style style = new Style(sheets);
			if (isTable)
			{
				style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
				style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			}
			return style;
		}
		/// <summary>
		/// Bold 11-point text with a thin left, a thick top and a thin bottom, all in RGB (128, 0,
		/// 0).
		/// </summary>
		internal static Style CreateStyleTable8GrandTotalRow(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Size = 11;
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(5, "thick", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Bold 12-point text rotated by 90, with thin RGB (128, 0, 0) top and bottom.
		/// </summary>
		internal static Style CreateStyleTable8GrandTotalColumnHeaderCell(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.Font.IsBold = true;
			style.Font.Size = 12;
			style.RotationAngle = 90;
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin RGB (128, 0, 0) left and right with left alignment.
		/// </summary>
		internal static Style CreateStyleTable8GrandTotalColumn(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			style.HorizontalAlignment = TextAlignmentType.Left;
			return style;
		}
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable8SubHeading1BorderStyle(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left side. The three factories that follow vary only the color and line style
		/// of this same single left line.
		/// </summary>
		internal static Style CreateStyleTable8LeftBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin left side in RGB (128, 0, 0).
		/// </summary>
		internal static Style CreateStyleTable8ColorLeftBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Dotted left side in RGB (128, 0, 0).
		/// </summary>
		internal static Style CreateStyleTable8DottedLeftBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "dotted", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Hair left side in RGB (128, 0, 0). CreateStyleTable10HairLeftBorder is the black
		/// counterpart.
		/// </summary>
		internal static Style CreateStyleTable8HairLeftBorder(WorksheetCollection sheets)
		{
			Style style = new Style(sheets);
			style.SetReadBorder(3, "hair", ColorType.RGB, Color.FromArgb(128, 0, 0).ToArgb(), 0);
			return style;
		}
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleTable8BlankStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable9Page(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleTable9HeaderCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
		}
		/// <summary>
		/// Bold text with thin black right, top and bottom; the left is not set.
		/// </summary>
		internal static Style CreateStyleTable9RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold text with a thin black bottom line.
		/// </summary>
		internal static Style CreateStyleTable9ColumnTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Solid RGB (192, 192, 192) fill only.
		/// </summary>
		internal static Style CreateStyleTable9ColumnHeader0(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
		}
		/// <summary>
		/// Bold text rotated by 90 and left-aligned, inside four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable9ColumnSubHeading1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.RotationAngle = 90;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold text inside four thin black sides, without rotation.
		/// </summary>
		internal static Style CreateStyleTable9ColumnSubHeading2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Centered alignment only.
		/// </summary>
		internal static Style CreateStyleTable9ColumnHeaderLast(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.HorizontalAlignment = TextAlignmentType.Center;
            return style;
		}
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleTable9ColumnSubtotal(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable9LeftBorder(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Bold white text on a solid RGB (51, 51, 51) fill. The bottom is thin black and side 8 is
		/// "none".
		/// </summary>
		internal static Style CreateStyleTable9RowSubTotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(51, 51, 51);
            return style;
		}
		/// <summary>
		/// Bold text with thin black right, top and bottom.
		/// </summary>
		internal static Style CreateStyleTable9RowSubTotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black right, top and bottom without bold.
		/// </summary>
		internal static Style CreateStyleTable9RowSubTotal3(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Always bold. isTable adds thin black left, right and top only.
		/// </summary>
		internal static Style CreateStyleTable9RowHeading1(WorksheetCollection sheets, bool isTable)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            if (isTable)
                {
                    style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                }
            return style;
		}
		/// <summary>
		/// isTable adds thin black left, right and top. A false argument yields an empty Style.
		/// </summary>
		internal static Style CreateStyleTable9RowHeading2(WorksheetCollection sheets, bool isTable)
		{
            Style style = new Style(sheets);
            if (isTable)
                {
                    style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                }
            return style;
		}
		/// <summary>
		/// Bold text rotated by 90, with no borders.
		/// </summary>
		internal static Style CreateStyleTable9GrandTotalColumnHeader(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.RotationAngle = 90;
            return style;
		}
		/// <summary>
		/// Medium black left and right, thin black top and bottom, and left alignment.
		/// </summary>
		internal static Style CreateStyleTable9GrandTotalColumn(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
		}
		/// <summary>
		/// Bold text with thin black left, top and bottom; the right is not set.
		/// </summary>
		internal static Style CreateStyleTable9GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable9SubHeading1BorderStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Medium black left side only.
		/// </summary>
		internal static Style CreateStyleTable9ColumnBorderStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleTable9BlankStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable10Page(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleTable10HeaderCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Bold text inside four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable10RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold text with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleTable10ColumnTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold RGB (255, 204, 0) text on a solid black fill.
		/// </summary>
		internal static Style CreateStyleTable10ColumnHeader0(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(255, 204, 0);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable10ColumnSubHeading(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleTable10BlankStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold 9-point centered text, the same settings as CreateStyleTable1ColumnHeaderLast.
		/// </summary>
		internal static Style CreateStyleTable10ColumnHeaderLast(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 9;
            style.HorizontalAlignment = TextAlignmentType.Center;
            return style;
        }
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleTable10ColumnSubtotal(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleTable10LeftBorder(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold text on a solid RGB (255, 204, 0) fill. Left and bottom are thin black and side 8
		/// is "none".
		/// </summary>
		internal static Style CreateStyleTable10RowSubTotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(8, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(255, 204, 0);
            return style;
        }
		/// <summary>
		/// Thin black right, top and bottom.
		/// </summary>
		internal static Style CreateStyleTable10RowSubTotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// The only Table10 row heading factory. isTable adds thin black left, right and top,
		/// otherwise the Style is empty.
		/// </summary>
		internal static Style CreateStyleTable10RowHeading(WorksheetCollection sheets, bool isTable)
		{
            Style style = new Style(sheets);
            if (isTable)
                {
                    style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                }
            return style;
        }
		/// <summary>
		/// Bold RGB (255, 204, 0) font on a solid black fill, with thin black left, top and bottom
		/// lines.
		/// </summary>
		internal static Style CreateStyleTable10GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(255, 204, 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Centered text inside four thin black sides.
		/// </summary>
		internal static Style CreateStyleTable10GrandTotalColumn(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.HorizontalAlignment = TextAlignmentType.Center;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Dotted black left side. It is the black counterpart of
		/// CreateStyleTable8DottedLeftBorder, which uses RGB (128, 0, 0).
		/// </summary>
		internal static Style CreateStyleTable10DottedLeftBorder(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "dotted", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Hair black left side.
		/// </summary>
		internal static Style CreateStyleTable10HairLeftBorder(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "hair", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleTable10SubHeading1BorderStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleClassicWholeTable(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black right side only.
		/// </summary>
		internal static Style CreateStyleClassicPageLabel(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black right and bottom.
		/// </summary>
		internal static Style CreateStyleClassicHeaderCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left, right, top, bottom and side 8 (VerticalBorder).
		/// </summary>
		internal static Style CreateStyleClassicRowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(8, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleClassicColumnTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleClassicColumnSubHeading(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleClassicBlankStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleClassicColumnSubtotal(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black right, top and bottom.
		/// </summary>
		internal static Style CreateStyleClassicRowSubTotal(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// isTable adds thin black left, right and top, otherwise the returned Style is empty.
		/// </summary>
		internal static Style CreateStyleClassicRowHeading(WorksheetCollection sheets, bool isTable)
		{
            Style style = new Style(sheets);
            if (isTable)
                {
                    style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                    style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
                }
            return style;
        }
		/// <summary>
		/// Thin black left, top and bottom; the right is not set.
		/// </summary>
		internal static Style CreateStyleClassicGrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleClassicGrandTotalColumn(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black bottom only, the same result as CreateStyleCommonBottomBorderStyle.
		/// </summary>
		internal static Style CreateStyleRowSubHeadingBottomBorderStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black top line only.
		/// </summary>
		internal static Style CreateStyleClassicSubHeading1BorderStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
		}
		/// <summary>
		/// Thin black left side only.
		/// </summary>
		internal static Style CreateStyleClassicColumnBorderStyle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Four thin black sides.
		/// </summary>
		internal static Style CreateStyleNonePage(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Four thin black sides. The Page factories of Report2 through Report10 all return this
		/// method's result, so changing it changes every one of them.
		/// </summary>
		internal static Style CreateStyleReport1Page(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white text on a solid black fill. Report5RowTitle delegates here, and
		/// Report1FirstRow builds the same combination separately.
		/// </summary>
		internal static Style CreateStyleReport1RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Same bold white text on black as the Report1 row title, plus right alignment.
		/// Report5RightTopCell delegates here.
		/// </summary>
		internal static Style CreateStyleReport1RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold 11-point left-aligned text with a thin black bottom line.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Returns the Report1 RowHeading1 head style, so the head and all positions share one
		/// definition.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading1All(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1RowHeading1Head(sheets);
        }
		/// <summary>
		/// Sets General horizontal alignment explicitly and nothing else.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading1Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.HorizontalAlignment = TextAlignmentType.General;
            return style;
        }
		/// <summary>
		/// 11-point left-aligned text, without bold.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Size = 11;
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// 11-point font only.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading2Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Size = 11;
            return style;
        }
		/// <summary>
		/// Italic left-aligned text on a solid RGB (192, 192, 192) fill.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsItalic = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// Left-aligned text on the RGB (192, 192, 192) fill, without italic.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading3All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// Bold text with General alignment on the RGB (192, 192, 192) fill.
		/// </summary>
		internal static Style CreateStyleReport1RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.General;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// Bold white text on black, the same settings as CreateStyleReport1RowTitle written out
		/// separately.
		/// </summary>
		internal static Style CreateStyleReport1FirstRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Bold 11-point text with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport1GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// White text on a solid black fill without bold.
		/// </summary>
		internal static Style CreateStyleReport1GrandTotalRowHeadCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport2Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold white 11-point text on a solid black fill. Report7RowTitle delegates here.
		/// </summary>
		internal static Style CreateStyleReport2RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// The Report2 row title settings plus right alignment. Report7RightTopCell delegates here.
		/// </summary>
		internal static Style CreateStyleReport2RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold 11-point left-aligned text on a solid RGB (255, 255, 204) fill.
		/// </summary>
		internal static Style CreateStyleReport2RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(255, 255, 204);
            return style;
        }
		/// <summary>
		/// Bold left-aligned text with no fill.
		/// </summary>
		internal static Style CreateStyleReport2RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport2RowHeading2Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Bold left-aligned text in RGB (51, 51, 51).
		/// </summary>
		internal static Style CreateStyleReport2RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(51, 51, 51);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold RGB (51, 51, 51) text with default alignment.
		/// </summary>
		internal static Style CreateStyleReport2RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(51, 51, 51);
            return style;
        }
		/// <summary>
		/// RGB (51, 51, 51) left-aligned text without bold.
		/// </summary>
		internal static Style CreateStyleReport2RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(51, 51, 51);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// RGB (51, 51, 51) font color only.
		/// </summary>
		internal static Style CreateStyleReport2RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(51, 51, 51);
            return style;
        }
		/// <summary>
		/// Bold 11-point text with a thick black bottom line.
		/// </summary>
		internal static Style CreateStyleReport2GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left and right only.
		/// </summary>
		internal static Style CreateStyleReport2Whole(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold 11-point text on a solid RGB (255, 255, 204) fill. It belongs to the Report1 names
		/// although it is placed after the Report2 factories.
		/// </summary>
		internal static Style CreateStyleReport1RowSubtotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(255, 255, 204);
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport1RowSubtotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Bold text with a thin bottom line, both in RGB (51, 51, 51).
		/// </summary>
		internal static Style CreateStyleReport1RowSubtotal3(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(51, 51, 51);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(51, 51, 51).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport3Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold white 11-point text on black, closed by a thick black bottom line.
		/// </summary>
		internal static Style CreateStyleReport3RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
        
		/// <summary>
		/// The Report3 row title settings plus right alignment, including the thick bottom.
		/// </summary>
		internal static Style CreateStyleReport3RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.HorizontalAlignment = TextAlignmentType.Right;
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white text on a solid RGB (51, 51, 51) fill with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport3RowHeading1HeadTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(51, 51, 51);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black bottom only.
		/// </summary>
		internal static Style CreateStyleReport3RowHeading1All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport3RowHeading2HeadTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Bold text on a solid RGB (192, 192, 192) fill with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport3RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black bottom only.
		/// </summary>
		internal static Style CreateStyleReport3RowHeading3All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold text with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport3RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white 11-point text on a solid RGB (51, 51, 51) fill.
		/// </summary>
		internal static Style CreateStyleReport3GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(51, 51, 51);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport4Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold white 11-point text on a solid RGB (102, 102, 153) fill.
		/// </summary>
		internal static Style CreateStyleReport4RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(102, 102, 153);
            return style;
        }
		/// <summary>
		/// The Report4 row title settings plus right alignment.
		/// </summary>
		internal static Style CreateStyleReport4RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(102, 102, 153);
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold 11-point text on a solid RGB (204, 204, 255) fill.
		/// </summary>
		internal static Style CreateStyleReport4RowSubtotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(204, 204, 255);
            return style;
        }
		/// <summary>
		/// Bold text with a thick RGB (51, 51, 153) bottom line.
		/// </summary>
		internal static Style CreateStyleReport4RowSubtotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold RGB (51, 51, 153) text with a thin top and a thick bottom in the same color.
		/// </summary>
		internal static Style CreateStyleReport4RowSubtotal3(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(51, 51, 153);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0);
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold 11-point left-aligned text on a solid RGB (204, 204, 255) fill.
		/// </summary>
		internal static Style CreateStyleReport4RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(204, 204, 255);
            return style;
        }
		/// <summary>
		/// Bold left-aligned text with a thick RGB (102, 102, 153) bottom line.
		/// </summary>
		internal static Style CreateStyleReport4RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.FromArgb(102, 102, 153).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold left-aligned RGB (51, 51, 153) text.
		/// </summary>
		internal static Style CreateStyleReport4RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(51, 51, 153);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold RGB (51, 51, 153) text with default alignment.
		/// </summary>
		internal static Style CreateStyleReport4RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(51, 51, 153);
            return style;
        }
		/// <summary>
		/// Bold left-aligned RGB (102, 102, 153) text.
		/// </summary>
		internal static Style CreateStyleReport4RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(102, 102, 153);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold RGB (102, 102, 153) text with default alignment.
		/// </summary>
		internal static Style CreateStyleReport4RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(102, 102, 153);
            return style;
        }
		/// <summary>
		/// Bold white 11-point text on a solid RGB (102, 102, 153) fill.
		/// </summary>
		internal static Style CreateStyleReport4GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(102, 102, 153);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport5Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Returns CreateStyleReport1RowTitle's bold white on black.
		/// </summary>
		internal static Style CreateStyleReport5RowTitle(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1RowTitle(sheets);
        }
		/// <summary>
		/// Returns CreateStyleReport1RightTopCell's right-aligned bold white on black.
		/// </summary>
		internal static Style CreateStyleReport5RightTopCell(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1RightTopCell(sheets);
        }
		/// <summary>
		/// Bold text on a solid RGB (192, 192, 192) fill.
		/// </summary>
		internal static Style CreateStyleReport5RowSubtotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// Bold text with a thin black top line.
		/// </summary>
		internal static Style CreateStyleReport5RowSubtotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold RGB (128, 128, 128) text with a dashed top line in the same color.
		/// </summary>
		internal static Style CreateStyleReport5RowSubtotal3(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 128, 128);
            style.SetReadBorder(5, "dashed", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Left-aligned text on a solid RGB (192, 192, 192) fill.
		/// </summary>
		internal static Style CreateStyleReport5RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// Bold left-aligned text with a thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport5RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);

            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport5RowHeading2Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Bold left-aligned RGB (128, 128, 128) text.
		/// </summary>
		internal static Style CreateStyleReport5RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 128, 128);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold RGB (128, 128, 128) text.
		/// </summary>
		internal static Style CreateStyleReport5RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 128, 128);
            return style;
        }
		/// <summary>
		/// Left-aligned RGB (51, 51, 51) text.
		/// </summary>
		internal static Style CreateStyleReport5RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(51, 51, 51);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// RGB (51, 51, 51) font color only.
		/// </summary>
		internal static Style CreateStyleReport5RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(51, 51, 51);
            return style;
        }
		/// <summary>
		/// Bold white text on a solid black fill.
		/// </summary>
		internal static Style CreateStyleReport5GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Thick black left and top only; right and bottom are not set.
		/// </summary>
		internal static Style CreateStyleReport6Whole(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport6Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold 11-point RGB (153, 51, 0) text with no fill.
		/// </summary>
		internal static Style CreateStyleReport6RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;

            style.Font.Size = 11;
            style.Font.Color = Color.FromArgb(153, 51, 0);
            return style;
        }
		/// <summary>
		/// The Report6 row title settings plus right alignment.
		/// </summary>
		internal static Style CreateStyleReport6RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.FromArgb(153, 51, 0);
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold white left-aligned text on a solid RGB (0, 0, 128) fill.
		/// CreateStyleReport6RowHeading1All builds the identical style separately.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(0, 0, 128);
            return style;
        }
		/// <summary>
		/// Same as the Report6 RowHeading1 head: bold white left-aligned text on the RGB (0, 0,
		/// 128) fill.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading1All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(0, 0, 128);
            return style;
        }
		/// <summary>
		/// Same as the head and all styles except that the alignment is General rather than Left.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading1Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.General;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(0, 0, 128);
            return style;
        }
		/// <summary>
		/// Bold left-aligned text with a thin RGB (153, 51, 0) bottom. RowHeading2All is identical.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(153, 51, 0).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Identical to CreateStyleReport6RowHeading2Head.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading2All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(153, 51, 0).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white text with General alignment on a solid RGB (128, 128, 128) fill, with the
		/// bottom passed as "none".
		/// </summary>
		internal static Style CreateStyleReport6RowHeading2Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.General;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(128, 128, 128);
            style.SetReadBorder(0, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold left-aligned RGB (0, 0, 128) text with a thick RGB (51, 51, 153) bottom.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(0, 0, 128);
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.FromArgb(51, 51, 153).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold RGB (0, 0, 128) text.
		/// </summary>
		internal static Style CreateStyleReport6RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(0, 0, 128);
            return style;
        }
		/// <summary>
		/// Left-aligned RGB (0, 0, 128) text with a dashed left line in the same color.
		/// </summary>
		internal static Style CreateStyleReport6RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(0, 0, 128);
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(3, "dashed", ColorType.RGB, Color.FromArgb(0, 0, 128).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// RGB (0, 0, 128) text with a dashed right line in the same color, the mirror of the
		/// last-heading head.
		/// </summary>
		internal static Style CreateStyleReport6RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(0, 0, 128);
            style.SetReadBorder(4, "dashed", ColorType.RGB, Color.FromArgb(0, 0, 128).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold 11-point RGB (0, 0, 128) text boxed by thick RGB (128, 128, 128) lines on all four
		/// sides.
		/// </summary>
		internal static Style CreateStyleReport6GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.FromArgb(0, 0, 128);
            style.SetReadBorder(3, "thick", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
            style.SetReadBorder(4, "thick", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
            style.SetReadBorder(5, "thick", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black left and right.
		/// </summary>
		internal static Style CreateStyleReport7Whole(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport7Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Returns CreateStyleReport2RowTitle's bold white 11-point text on black.
		/// </summary>
		internal static Style CreateStyleReport7RowTitle(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport2RowTitle(sheets);
        }
		/// <summary>
		/// Returns CreateStyleReport2RightTopCell's right-aligned version.
		/// </summary>
		internal static Style CreateStyleReport7RightTopCell(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport2RightTopCell(sheets);
        }
		/// <summary>
		/// Bold white 12-point text on a solid black fill. CreateStyleReport7RowHeading1Head builds
		/// the same settings.
		/// </summary>
		internal static Style CreateStyleReport7RowSubtotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 12;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Solid RGB (192, 192, 192) fill only.
		/// </summary>
		internal static Style CreateStyleReport7RowSubtotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport7RowSubtotal3(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;

            return style;
        }
		/// <summary>
		/// Bold white 12-point text on a solid black fill, matching the Report7 RowSubtotal1 style.
		/// </summary>
		internal static Style CreateStyleReport7RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 12;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Solid RGB (192, 192, 192) fill with thin black left and bottom lines.
		/// </summary>
		internal static Style CreateStyleReport7RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold text with thin black left and bottom lines.
		/// </summary>
		internal static Style CreateStyleReport7RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport7RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Dashed RGB (0, 0, 128) left line and thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport7RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "dashed", ColorType.RGB, Color.FromArgb(0, 0, 128).ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black bottom only.
		/// </summary>
		internal static Style CreateStyleReport7RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold 12-point text with thick black top and bottom lines.
		/// </summary>
		internal static Style CreateStyleReport7GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 12;
            style.SetReadBorder(5, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport8Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold white text on a solid RGB (51, 51, 51) fill.
		/// </summary>
		internal static Style CreateStyleReport8RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(51, 51, 51);
            return style;
        }
		/// <summary>
		/// The Report8 row title settings plus right alignment.
		/// </summary>
		internal static Style CreateStyleReport8RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(51, 51, 51);
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold white text on a solid RGB (102, 102, 153) fill.
		/// </summary>
		internal static Style CreateStyleReport8RowSubtotal1(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(102, 102, 153);
            return style;
        }
		/// <summary>
		/// Bold text with thin black top and bottom.
		/// </summary>
		internal static Style CreateStyleReport8RowSubtotal2(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold RGB (128, 128, 128) text with dashed black top and bottom lines.
		/// </summary>
		internal static Style CreateStyleReport8RowSubtotal3(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 128, 128);
            style.SetReadBorder(5, "dashed", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "dashed", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white left-aligned text on a solid RGB (102, 102, 153) fill.
		/// </summary>
		internal static Style CreateStyleReport8RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(102, 102, 153);
            return style;
        }
		/// <summary>
		/// Bold left-aligned text.
		/// </summary>
		internal static Style CreateStyleReport8RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold only.
		/// </summary>
		internal static Style CreateStyleReport8RowHeading2Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            return style;
        }
		/// <summary>
		/// Bold left-aligned RGB (128, 128, 128) text.
		/// </summary>
		internal static Style CreateStyleReport8RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 128, 128);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold RGB (128, 128, 128) text.
		/// </summary>
		internal static Style CreateStyleReport8RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(128, 128, 128);
            return style;
        }
		/// <summary>
		/// Left-aligned RGB (128, 128, 128) text without bold.
		/// </summary>
		internal static Style CreateStyleReport8RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(128, 128, 128);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// RGB (128, 128, 128) font color only.
		/// </summary>
		internal static Style CreateStyleReport8RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(128, 128, 128);
            return style;
        }
		/// <summary>
		/// Bold text with a dashed black top and a thin black bottom.
		/// </summary>
		internal static Style CreateStyleReport8GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetReadBorder(5, "dashed", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport9Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold white 11-point text on a solid black fill.
		/// </summary>
		internal static Style CreateStyleReport9RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// The Report9 row title settings plus right alignment.
		/// </summary>
		internal static Style CreateStyleReport9RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold white 11-point text on a solid RGB (128, 128, 128) fill.
		/// </summary>
		internal static Style CreateStyleReport9RowHeading1HeadAll(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(128, 128, 128);
            return style;
        }
		/// <summary>
		/// Bold text on a solid RGB (192, 192, 192) fill with a thick black left line.
		/// </summary>
		internal static Style CreateStyleReport9RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            style.SetReadBorder(3, "thick", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold text on the RGB (192, 192, 192) fill without the left line.
		/// </summary>
		internal static Style CreateStyleReport9RowHeading2All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(192, 192, 192);
            return style;
        }
		/// <summary>
		/// White text on a solid black fill with a thick RGB (150, 150, 150) left line.
		/// </summary>
		internal static Style CreateStyleReport9RowHeading3Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.SetReadBorder(3, "thick", ColorType.RGB, Color.FromArgb(150, 150, 150).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin black right, top and bottom.
		/// </summary>
		internal static Style CreateStyleReport9RowHeading3All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Italic only.
		/// </summary>
		internal static Style CreateStyleReport9RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsItalic = true;
            return style;
        }
		/// <summary>
		/// Bold white 11-point text on a solid black fill.
		/// </summary>
		internal static Style CreateStyleReport9GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }
		/// <summary>
		/// Returns CreateStyleReport1Page's four-sided box.
		/// </summary>
		internal static Style CreateStyleReport10Page(WorksheetCollection sheets)
		{
            return PivotTableStyle03Helper.CreateStyleReport1Page(sheets);
        }
		/// <summary>
		/// Bold white 11-point text on black, with the left side passed as "none".
		/// </summary>
		internal static Style CreateStyleReport10RowTitle(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white 11-point right-aligned text on black. Unlike the row title, it does not set
		/// the left side to "none".
		/// </summary>
		internal static Style CreateStyleReport10RightTopCell(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.HorizontalAlignment = TextAlignmentType.Right;
            return style;
        }
		/// <summary>
		/// Bold 16-point left-aligned text, the largest font size in this class.
		/// </summary>
		internal static Style CreateStyleReport10RowHeading1Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 16;
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// Bold 16-point text with default alignment.
		/// </summary>
		internal static Style CreateStyleReport10RowHeading1Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 16;
            return style;
        }
		/// <summary>
		/// Bold white left-aligned text on a solid RGB (128, 128, 0) fill, with the bottom passed
		/// as "none".
		/// </summary>
		internal static Style CreateStyleReport10RowHeading2Head(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(128, 128, 0);
            style.SetReadBorder(0, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Left-aligned text with a hair RGB (128, 128, 0) bottom line.
		/// </summary>
		internal static Style CreateStyleReport10RowHeading2All(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "hair", ColorType.RGB, Color.FromArgb(128, 128, 0).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white text with General alignment on a solid RGB (128, 128, 0) fill, with the
		/// bottom passed as "none".
		/// </summary>
		internal static Style CreateStyleReport10RowHeading2Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Color = Color.White;
            style.HorizontalAlignment = TextAlignmentType.General;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.FromArgb(128, 128, 0);
            style.SetReadBorder(0, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold left-aligned text with a medium black bottom.
		/// </summary>
		internal static Style CreateStyleReport10RowHeading3HeadAll(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Left;
            style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold text with General alignment and a medium black bottom.
		/// </summary>
		internal static Style CreateStyleReport10RowHeading3Tail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.General;
            style.SetReadBorder(0, "medium", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Left-aligned RGB (128, 128, 0) text.
		/// </summary>
		internal static Style CreateStyleReport10RowHeadingLastHead(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(128, 128, 0);
            style.HorizontalAlignment = TextAlignmentType.Left;
            return style;
        }
		/// <summary>
		/// RGB (128, 128, 0) text with a hair right line in the same color.
		/// </summary>
		internal static Style CreateStyleReport10RowHeadingLastTail(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.Color = Color.FromArgb(128, 128, 0);
            style.SetReadBorder(4, "hair", ColorType.RGB, Color.FromArgb(128, 128, 0).ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Bold white 11-point text on black, with the left side passed as "none".
		/// </summary>
		internal static Style CreateStyleReport10GrandTotalRow(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.Font.IsBold = true;
            style.Font.Size = 11;
            style.Font.Color = Color.White;
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            style.SetReadBorder(3, "none", ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }
		/// <summary>
		/// Thin RGB (128, 128, 0) left line only.
		/// </summary>
		internal static Style CreateStyleReport10Whole(WorksheetCollection sheets)
		{
            Style style = new Style(sheets);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(128, 128, 0).ToArgb(), 0);
            return style;
        }
    }
}

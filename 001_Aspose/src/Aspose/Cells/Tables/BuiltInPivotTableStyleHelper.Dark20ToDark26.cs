/*
 * Builds seven named pivot table styles, PivotStyleDark20 through PivotStyleDark26, each as a
 * fresh TableStyle tied to the given WorksheetCollection. Every method follows the same two-phase
 * pattern: it creates and configures a run of Style objects in a local array, then attaches them
 * to a new TableStyle one element type at a time, taking the array in reverse order. The methods
 * share no state and can be called in any order. Dark20 and Dark21 differ only in one color
 * argument, and Dark23 to Dark26 differ only in one color argument; Dark22 has the same layout as
 * Dark23 but its own color values.
 */
using System.Drawing;

namespace Aspose.Cells.Tables
{
    internal partial class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Builds the eleven-element Dark20 style, where every themed fill and border passes 8 as
        /// the third argument to SetColor or SetReadBorder; apart from that number it matches
        /// CreatePivotTableStyleDark21.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark20(WorksheetCollection sheets)
        {
            // One variable is reused for every style: each new Style is stored in the array before
            // it is configured, so the setters that follow act on the stored element, because
            // Style is a reference type.
            Style s = null;

            // The array length must equal the number of `new Style` blocks below. With one block
            // too many, index reaches 11 and the store throws IndexOutOfRangeException. With one
            // too few, a slot stays null and is later handed to TableStyle.Add.
            Style[] styles = new Style[11];
            int index = 0;
            // styles[0] ends up on PageFieldLabels. styles[1] and styles[4] get the same bold
            // setting with slot 0 colored from the same theme value. They are still separate
            // instances, so a later change to one element's style does not leak into another.
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            // styles[2], used for FirstRowSubheading, is the only Dark20 style that combines bold
            // with a solid fill. Slots 1 and 2 are given identical arguments here, as they are
            // everywhere in this class, and only after Pattern is set to Solid.
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 8, -0.249977111117893);
            // styles[3], used for FirstColumnSubheading, has no fill or font change, only one thin
            // border on side code 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            // styles[5], used for FirstSubtotalColumn, has the solid fill plus thin borders on
            // side codes 3, 4, 5 and 0. The next two styles split these four border calls between
            // them.
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 8, -0.249977111117893);
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
            // styles[6], used for FirstColumnStripe, keeps only the side 3 and side 4 borders of
            // styles[5] and has no fill.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);
            // styles[7], used for FirstRowStripe, keeps the other two border sides, 5 and 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
            // styles[8] (GrandTotalRow) and styles[9] (HeaderRow) receive identical settings:
            // bold, slot 0 from theme argument 0, and a solid fill from theme argument 1.
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0d);
            s.SetColor(2, ColorType.Theme, 1, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0d);
            s.SetColor(2, ColorType.Theme, 1, 0d);
            // styles[10] is created last and becomes the WholeTable style. Its slot 0 is set
            // before Pattern. Slots 1 and 2 still follow the Solid assignment, matching the order
            // used in every other style here.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 8, 0.7999816888943144);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0d);
            s.SetColor(2, ColorType.Theme, 8, 0d);

            // The mapping runs backwards through the array. With 11 styles, index ends at 11, so
            // styles[10], the last one configured, goes to WholeTable and styles[0], the first
            // one, goes to PageFieldLabels. Reordering the creation blocks without mirroring that
            // change here would attach the wrong styles to each element.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark20");
            // The middle argument is 1 for every element in every method of this class.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds Dark21 with the same eleven styles, element mapping and fourth arguments as
        /// Dark20. The only change is that every themed fill and border uses 9 as the third
        /// argument instead of 8.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark21(WorksheetCollection sheets)
        {
            Style s = null;

            // As in Dark20, the length 11 must match the eleven creation blocks, because the
            // mapping below reads indexes 0 to 10.
            Style[] styles = new Style[11];
            int index = 0;
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 9, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 9, -0.249977111117893);
            s.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0d);
            s.SetColor(2, ColorType.Theme, 1, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0d);
            s.SetColor(2, ColorType.Theme, 1, 0d);
            // As in Dark20, this last style (styles[10]) becomes WholeTable, with slot 0 and the
            // solid fill drawn from the same theme argument but different fourth arguments.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 9, 0.7999816888943144);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, 0d);
            s.SetColor(2, ColorType.Theme, 9, 0d);

            // Only the name and the theme argument set this result apart from the Dark20
            // TableStyle. The element types and their array positions are the same.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark21");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds Dark22 with twelve styles. It uses a different set of element types from Dark20
        /// and Dark21: FirstColumn, both second stripes, FirstHeaderCell and SecondSubtotalRow, and
        /// no first stripes, subtotal column or column subheading. Its colors come only from theme
        /// arguments 0 and 1.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark22(WorksheetCollection sheets)
        {
            Style s = null;

            // There are twelve styles here, so the mapping reads indexes 0 to 11. Adding or
            // removing a block means changing this length and every styles[n] index below.
            Style[] styles = new Style[12];
            int index = 0;
            // styles[0] (PageFieldLabels) has a fill only. Its arguments are repeated exactly in
            // styles[8] (FirstColumn) and styles[10] (HeaderRow).
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            // styles[3], mapped to SecondSubtotalRow, is the only bold style in this method whose
            // slot 0 uses theme argument 1. The other bold styles use 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0d);
            // styles[4], mapped to FirstSubtotalRow, uses theme argument 0 with fourth argument
            // -0.1499984740745262 in slot 0. The same pair appears in slot 0 of the WholeTable
            // style, styles[11].
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, -0.1499984740745262);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            // styles[6] (SecondColumnStripe) and styles[7] (SecondRowStripe) carry identical fills
            // from theme argument 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.4499954222235786);
            s.SetColor(2, ColorType.Theme, 0, -0.4499954222235786);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.4499954222235786);
            s.SetColor(2, ColorType.Theme, 0, -0.4499954222235786);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
            // styles[9] (GrandTotalRow) combines bold with a medium border on side code 5. That
            // border is the only one in the method that is neither on side 0 nor side 8.
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.SetReadBorder(5, "medium", ColorType.Theme, 0, 0d);
            // styles[10] (HeaderRow) repeats the fill of styles[0] and adds a medium border on
            // side code 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 0, 0d);
            // styles[11] (WholeTable) is the one style with a side code 8 border. Its fill uses
            // -0.499984740745262, while the other fills in this method use 0.499984740745262 or
            // -0.4499954222235786.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 0, -0.1499984740745262);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.499984740745262);
            s.SetColor(2, ColorType.Theme, 0, -0.499984740745262);
            s.SetReadBorder(8, "thin", ColorType.Theme, 0, 0d);

            // Trace for twelve styles: index ends at 12, styles[11] goes to WholeTable, styles[8]
            // goes to FirstColumn, and styles[0] goes to PageFieldLabels.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark22");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds Dark23 with the same twelve-slot layout and element mapping as Dark22. Every fill
        /// and every non-bold slot 0 color here uses theme argument 4. The bold font colors and all
        /// borders keep theme argument 0.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark23(WorksheetCollection sheets)
        {
            Style s = null;

            // The length 12 matches the twelve creation blocks and the indexes 0 to 11 used by the
            // mapping.
            Style[] styles = new Style[12];
            int index = 0;
            // styles[0] (PageFieldLabels), styles[8] (FirstColumn) and styles[10] (HeaderRow)
            // share the fill with fourth argument -0.249977111117893.
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 4, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            // styles[4], mapped to FirstSubtotalRow, is neither bold nor filled. It sets only slot
            // 0, from theme argument 4 with fourth argument 0.7999816888943144, the same pair used
            // for slot 0 of WholeTable.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 4, 0.7999816888943144);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            // styles[6] and styles[7] both use fourth argument 0.3999755851924192, so
            // SecondColumnStripe and SecondRowStripe get the same fill.
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 4, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 4, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 4, -0.249977111117893);
            // styles[9] (GrandTotalRow) is set up exactly as in Dark22, with no theme argument 4
            // involved.
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.SetReadBorder(5, "medium", ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 4, -0.249977111117893);
            s.SetReadBorder(0, "medium", ColorType.Theme, 0, 0d);
            // styles[11] (WholeTable) fills with theme argument 4 and fourth argument 0, but draws
            // its side 8 border from theme argument 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 4, 0.7999816888943144);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, 0d);
            s.SetColor(2, ColorType.Theme, 4, 0d);
            s.SetReadBorder(8, "thin", ColorType.Theme, 0, 0d);

            // The mapping is the same as in Dark22, so the element types and array positions for
            // Dark22 to Dark26 stay aligned.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark23");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds Dark24. It is the same as Dark23 in every call except that theme argument 4
        /// becomes 5 wherever it appears. Bold font colors and borders still use 0.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark24(WorksheetCollection sheets)
        {
            Style s = null;

            // As in Dark23, twelve styles are created and all twelve array positions are read back
            // by the mapping.
            Style[] styles = new Style[12];
            int index = 0;
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 5, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 5, 0.7999816888943144);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 5, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 5, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 5, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.SetReadBorder(5, "medium", ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 5, -0.249977111117893);
            s.SetReadBorder(0, "medium", ColorType.Theme, 0, 0d);
            // Last style created, so it becomes WholeTable. Its slot 0 is set before Pattern and
            // its fill uses fourth argument 0.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 5, 0.7999816888943144);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, 0d);
            s.SetColor(2, ColorType.Theme, 5, 0d);
            s.SetReadBorder(8, "thin", ColorType.Theme, 0, 0d);

            // The element types and positions are the same as in Dark23. Only the name and theme
            // argument 5 differ.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark24");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds Dark25, which is Dark23 with theme argument 6 in place of 4. All fourth
        /// arguments, border widths and side codes are unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark25(WorksheetCollection sheets)
        {
            Style s = null;

            // The twelve slots must stay in step with the twelve creation blocks, as in the other
            // Dark22-style layouts.
            Style[] styles = new Style[12];
            int index = 0;
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 6, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 6, 0.7999816888943144);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 6, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 6, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 6, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.SetReadBorder(5, "medium", ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 6, -0.249977111117893);
            s.SetReadBorder(0, "medium", ColorType.Theme, 0, 0d);
            // styles[11] becomes WholeTable, with a thin side 8 border whose theme argument stays
            // 0 while its fill uses 6.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 6, 0.7999816888943144);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0d);
            s.SetColor(2, ColorType.Theme, 6, 0d);
            s.SetReadBorder(8, "thin", ColorType.Theme, 0, 0d);

            // The element mapping is the same as in Dark22 to Dark24.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark25");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds Dark26, which is Dark23 with theme argument 7 in place of 4. Like every method in
        /// this class, it returns a newly created TableStyle with new Style instances on each call.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark26(WorksheetCollection sheets)
        {
            Style s = null;

            // The twelve slots must match the twelve creation blocks, or the mapping below throws
            // or passes null.
            Style[] styles = new Style[12];
            int index = 0;
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 7, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 7, 0.7999816888943144);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 7, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 7, 0.3999755851924192);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 7, -0.249977111117893);
            s = new Style(sheets);
            styles[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0d);
            s.SetReadBorder(5, "medium", ColorType.Theme, 0, 0d);
            s = new Style(sheets);
            styles[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 7, -0.249977111117893);
            s.SetReadBorder(0, "medium", ColorType.Theme, 0, 0d);
            // Final block, and so the WholeTable style once the array is read in reverse.
            s = new Style(sheets);
            styles[index++] = s;
            s.SetColor(0, ColorType.Theme, 7, 0.7999816888943144);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0d);
            s.SetColor(2, ColorType.Theme, 7, 0d);
            s.SetReadBorder(8, "thin", ColorType.Theme, 0, 0d);

            // The mapping is the same as in Dark22 to Dark25. Only the name string and theme
            // argument 7 distinguish this result.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleDark26");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }
    }
}

/*
 * Builds six built-in pivot table styles as TableStyle objects for one workbook's sheet
 * collection: PivotStyleDark8, PivotStyleDark9, PivotStyleLight1, PivotStyleLight10,
 * PivotStyleLight11 and PivotStyleLight12. Each factory runs in two phases. It first creates a
 * fixed-size array of Style objects bound to the given WorksheetCollection, filling it through a
 * post-incremented index while setting bold, theme colors, solid patterns and borders. It then
 * creates a TableStyle on sheets.TableStyles and attaches each Style to one TableStyleElementType,
 * walking the array from the highest index down. The methods share no state, can be called in any
 * order, and each call returns a new TableStyle.
 */
using Aspose.Cells.Tables;
using System.Drawing;

namespace Aspose.Cells.Tables
{
    internal partial class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Returns PivotStyleDark8 with 13 elements. The array length must equal the number of new
        /// Style calls below, because i runs from 0 to 12. One extra Style would throw
        /// IndexOutOfRangeException. One fewer would leave styles[12] null, and that null would be
        /// handed to the WholeTable Add.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark8(WorksheetCollection sheets)
        {
             // Holds the most recently created Style so the Set calls that follow configure it.
             // Its initial null is overwritten by the first new Style before any use.
             Style style = null;

            // Slots are filled in creation order. Slot n is later attached to the element that
            // appears n places from the bottom of the Add block, so the first Style built here
            // ends up on PageFieldValues.
            Style[] styles = new Style[13];
            int i = 0;
            // styles[0], later PageFieldValues, has only medium borders on indices 0x4, 0x5 and
            // 0x0, all with theme 1 and the same positive tint.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 1, 0.499984740745262);
            // styles[1], later PageFieldLabels, matches styles[0] except that border index 0x3
            // takes the place of 0x4.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 1, 0.499984740745262);
            // styles[2], later SecondRowSubheading, is bold, with SetColor slot 0x0 at theme 1 and
            // tint 0. It has no fill and no border.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[3], later FirstRowSubheading, adds a solid pattern to the bold text. Slots
            // 0x1 and 0x2 both get theme 0 at the same negative tint, and one medium 0x0 border
            // uses a lighter negative tint of that theme.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 0, -0.249977111117893);
            style.SetColor(0x2, ColorType.Theme, 0, -0.249977111117893);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 0, -0.1499984740745262);
            // styles[4] and styles[5], later ThirdColumnSubheading and SecondColumnSubheading,
            // carry identical settings, one medium 0x5 border each. They are still built as two
            // separate Style objects rather than one shared instance.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 0, -0.249977111117893);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 0, -0.249977111117893);
            // styles[6], later FirstSubtotalRow, has the bold text and fill of styles[3] without
            // its 0x0 border.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 0, -0.249977111117893);
            style.SetColor(0x2, ColorType.Theme, 0, -0.249977111117893);
            // styles[7] and styles[8], later SecondColumnStripe and FirstColumnStripe, each have
            // identical thin borders on 0x3 and 0x4. They use theme 0 at the darkest tint in this
            // method.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 0, -0.4499954222235786);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 0, -0.4499954222235786);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 0, -0.4499954222235786);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 0, -0.4499954222235786);
            // styles[9], later SecondRowStripe, has thin borders on 0x5 and 0x0 instead of the
            // column stripes' 0x3 and 0x4.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 0, -0.249977111117893);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 0, -0.249977111117893);
            // styles[10], later GrandTotalRow, flips the theme pair used elsewhere: slot 0x0 takes
            // theme 0, while the fill slots take theme 1 at a positive tint.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 0, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(0x2, ColorType.Theme, 1, 0.249977111117893);
            // styles[11], later HeaderRow, repeats the settings of styles[10] exactly.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 0, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(0x2, ColorType.Theme, 1, 0.249977111117893);
            // styles[12], later WholeTable, is the only style in this method with a fill but no
            // bold. It is also the only one with medium borders on all four of 0x3, 0x4, 0x5 and
            // 0x0.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(0x2, ColorType.Theme, 0, -0.1499984740745262);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 1, 0.499984740745262);

            // The TableStyle is created against sheets.TableStyles under this name, and every Add
            // below goes into it. The name string is the only thing besides theme numbers and
            // tints that differs from CreatePivotTableStyleDark9.
            TableStyle ret = new TableStyle(sheets.TableStyles, "PivotStyleDark8");

            // After the fill loop i equals 13, and the mapping runs backwards from there:
            // styles[12] goes to WholeTable, styles[11] to HeaderRow, and so on down to styles[0]
            // for PageFieldValues. Swapping an index here moves formatting between elements
            // without any error. Every Add in this file passes 1 as its second argument.
            ret.Add(TableStyleElementType.WholeTable, 1, styles[12]);
            ret.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
            ret.Add(TableStyleElementType.GrandTotalRow, 1, styles[10]);
            ret.Add(TableStyleElementType.SecondRowStripe, 1, styles[9]);
            ret.Add(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
            ret.Add(TableStyleElementType.SecondColumnStripe, 1, styles[7]);
            ret.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
            ret.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[5]);
            ret.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[4]);
            ret.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            ret.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            ret.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            ret.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            // Returns the filled TableStyle. Nothing in this method adds it to sheets.TableStyles
            // beyond passing that collection to the constructor.
            return ret;
        }

        /// <summary>
        /// Returns PivotStyleDark9 with the same 13-slot layout and the same index-to-element
        /// mapping as CreatePivotTableStyleDark8. Only theme numbers and tints change: fills and
        /// inner borders use theme 4 with positive tints where Dark8 uses theme 0 with negative
        /// tints. The page field borders, the subheading text, and the header and grand total
        /// styles keep Dark8's values.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark9(WorksheetCollection sheets)
        {
             Style style = null;

            Style[] styles = new Style[13];
            int i = 0;
            // styles[0] through styles[2] are identical to Dark8's first three slots. They hold
            // the page field borders and the bold SecondRowSubheading text.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 1, 0.499984740745262);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 1, 0.499984740745262);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[3], later FirstRowSubheading, pairs a theme 4 fill at tint 0.5999938962981048
            // with a 0x0 border of the same theme at the lighter tint 0.7999816888943144.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(0x2, ColorType.Theme, 4, 0.5999938962981048);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 4, 0.7999816888943144);
            // styles[4] and styles[5], the column subheadings, use the same lighter theme 4 tint
            // as the border in styles[3].
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 4, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 4, 0.7999816888943144);
            // styles[6], later FirstSubtotalRow, copies the fill of styles[3] and omits its
            // border, as in Dark8.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(0x2, ColorType.Theme, 4, 0.5999938962981048);
            // The two column stripes, styles[7] and styles[8], use theme 4 at tint
            // 0.3999755851924192. The row stripe in styles[9] uses tint 0.5999938962981048, so
            // stripes in the two directions draw in different shades.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 4, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 4, 0.5999938962981048);
            // styles[10] and styles[11], later GrandTotalRow and HeaderRow, are unchanged from
            // Dark8: slot 0x0 takes theme 0, and the fill takes theme 1 at tint 0.249977111117893.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 0, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(0x2, ColorType.Theme, 1, 0.249977111117893);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 0, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(0x2, ColorType.Theme, 1, 0.249977111117893);
            // styles[12], later WholeTable, keeps Dark8's four medium theme 1 borders. Its fill
            // changes to theme 4 at tint 0.7999816888943144.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 4, 0.7999816888943144);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 1, 0.499984740745262);

            // The name is the only string that separates this table from Dark8's. Any later lookup
            // by name will see these values.
            TableStyle ret = new TableStyle(sheets.TableStyles, "PivotStyleDark9");

            // Uses the same reversed mapping as Dark8, from styles[12] on WholeTable down to
            // styles[0] on PageFieldValues.
            ret.Add(TableStyleElementType.WholeTable, 1, styles[12]);
            ret.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
            ret.Add(TableStyleElementType.GrandTotalRow, 1, styles[10]);
            ret.Add(TableStyleElementType.SecondRowStripe, 1, styles[9]);
            ret.Add(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
            ret.Add(TableStyleElementType.SecondColumnStripe, 1, styles[7]);
            ret.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
            ret.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[5]);
            ret.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[4]);
            ret.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            ret.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            ret.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            ret.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            return ret;
        }

        /// <summary>
        /// Returns PivotStyleLight1 with 11 elements, so the array holds 11 slots and i ends at 11.
        /// Its element set differs from the Dark methods: it adds FirstRowStripe and
        /// SecondSubtotalRow, and it drops both second stripes and both column subheadings. For
        /// that reason the index mapping below cannot be copied from the Dark methods.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight1(WorksheetCollection sheets)
        {
             Style style = null;

            Style[] styles = new Style[11];
            int i = 0;
            // styles[0] and styles[1], later PageFieldValues and PageFieldLabels, are identical.
            // Each has thin 0x5 and 0x0 borders on theme 1 at tint 0.499984740745262.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 1, 0.499984740745262);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 1, 0.499984740745262);
            // styles[2] through styles[5] come in two matching pairs of bold text. The first of
            // each pair sets slot 0x0 to theme 1 at tint 0.499984740745262, and the second at tint
            // 0. So SecondRowSubheading matches SecondSubtotalRow, and FirstRowSubheading matches
            // FirstSubtotalRow.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.499984740745262);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.499984740745262);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[6], later FirstColumnStripe, is the only style in this method with borders on
            // 0x8 and 0x7. It has six thin borders in one theme 0 shade plus a solid fill in a
            // lighter shade.
            style = new Style(sheets);
            styles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(0x2, ColorType.Theme, 0, -0.1499984740745262);
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 0, -0.3499862666707358);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 0, -0.3499862666707358);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 0, -0.3499862666707358);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 0, -0.3499862666707358);
            style.SetReadBorder(0x8, "thin", ColorType.Theme, 0, -0.3499862666707358);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 0, -0.3499862666707358);
            // styles[7], later FirstRowStripe, shares the fill of styles[6] but keeps only the 0x5
            // and 0x0 borders.
            style = new Style(sheets);
            styles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(0x2, ColorType.Theme, 0, -0.1499984740745262);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 0, -0.3499862666707358);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 0, -0.3499862666707358);
            // styles[8], later GrandTotalRow, is bold with a solid theme 0 fill at tint 0. Its
            // thin 0x5 and 0x0 borders match those of the page field styles.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 0, 0.000000000000000);
            style.SetColor(0x2, ColorType.Theme, 0, 0.000000000000000);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 1, 0.499984740745262);
            // styles[9], later HeaderRow, equals styles[8] without the pattern and fill.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 1, 0.499984740745262);
            // styles[10], later WholeTable, is not bold. It sets only slot 0x0 and a single thin
            // 0x7 border in theme 0 at tint -0.1499984740745262.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 0, -0.1499984740745262);

            // The TableStyle receives 11 elements and uses the same constructor and collection as
            // the other factories.
            TableStyle ret = new TableStyle(sheets.TableStyles, "PivotStyleLight1");

            // The mapping runs from styles[10] on WholeTable down to styles[0] on PageFieldValues.
            // Removing a slot above would shift every index here by one.
            ret.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            ret.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            ret.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            ret.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            ret.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            ret.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            ret.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            ret.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            ret.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            ret.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            ret.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            return ret;
        }

        /// <summary>
        /// Returns PivotStyleLight10 with 12 elements. It includes FirstColumn and omits both page
        /// field elements, so the array holds 12 slots. Every accent color uses theme 5;
        /// CreatePivotTableStyleLight11 and CreatePivotTableStyleLight12 repeat this method with 6
        /// and 7 in those places.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight10(WorksheetCollection sheets)
        {
             Style style = null;

            Style[] styles = new Style[12];
            int i = 0;
            // styles[0], later SecondRowSubheading, is bold with slot 0x0 at theme 1 and has no
            // fill or border. styles[4], later SecondSubtotalRow, has the same settings.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[1], later FirstRowSubheading, has a theme 5 fill at tint 0.7999816888943144.
            // Its thin 0x0 border uses theme 0, not the accent theme.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 0, 0.000000000000000);
            // styles[2] and styles[3], later ThirdColumnSubheading and SecondColumnSubheading,
            // each hold one identical thin 0x5 border in the fill's shade.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 5, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 5, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[5], later FirstSubtotalRow, uses the same bold text and fill as styles[1]. It
            // has thin 0x5 and 0x0 borders at tint 0.5999938962981048 in place of the theme 0
            // border.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 5, 0.5999938962981048);
            // styles[6], later FirstColumnStripe, has thin borders on all four of 0x3, 0x4, 0x5
            // and 0x0 in the untinted accent. styles[7], later FirstRowStripe, uses the same four
            // at tint 0.5999938962981048.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 5, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 5, 0.5999938962981048);
            // styles[8], later FirstColumn, holds a single thin 0x4 border in the untinted accent.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 5, 0.000000000000000);
            // styles[9], later GrandTotalRow, is bold with medium borders on all four of 0x3, 0x4,
            // 0x5 and 0x0. styles[10], later HeaderRow, repeats those settings and adds a thin 0x7
            // border on theme 0.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 5, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 5, 0.000000000000000);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 0, 0.000000000000000);
            // styles[11], later WholeTable, darkens slot 0x0 to the accent at tint
            // -0.249977111117893 and draws a thin 0x7 border in the light accent shade.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetColor(0x0, ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 5, 0.7999816888943144);

            // Light10, Light11 and Light12 differ only in this name and in the accent theme
            // number.
            TableStyle ret = new TableStyle(sheets.TableStyles, "PivotStyleLight10");

            // The mapping runs from styles[11] on WholeTable down to styles[0] on
            // SecondRowSubheading, with FirstColumn at index 8.
            ret.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            ret.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            ret.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            ret.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            ret.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            ret.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            ret.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            ret.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            ret.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[3]);
            ret.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[2]);
            ret.Add(TableStyleElementType.FirstRowSubheading, 1, styles[1]);
            ret.Add(TableStyleElementType.SecondRowSubheading, 1, styles[0]);

            return ret;
        }

        /// <summary>
        /// Returns PivotStyleLight11. It matches CreatePivotTableStyleLight10 line for line, with
        /// theme 6 wherever that method uses theme 5, so the 12-slot array and the index-to-element
        /// mapping are the same.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight11(WorksheetCollection sheets)
        {
             Style style = null;

            Style[] styles = new Style[12];
            int i = 0;
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[1], later FirstRowSubheading, again pairs the accent fill with a thin 0x0
            // border on theme 0 at tint 0.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 0, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 6, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 6, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 6, 0.5999938962981048);
            // The two stripe styles, styles[6] and styles[7], share four thin borders and differ
            // only in tint: 0 for the column stripe and 0.5999938962981048 for the row stripe.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 6, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 6, 0.000000000000000);
            // styles[9] and styles[10] share medium borders in the theme 6 accent. Only the header
            // style, styles[10], also gets a thin 0x7 border on theme 0.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 6, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 6, 0.000000000000000);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 0, 0.000000000000000);
            // styles[11], later WholeTable, has a darkened theme 6 value on slot 0x0 and a light
            // theme 6 0x7 border.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetColor(0x0, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 6, 0.7999816888943144);

            // This name distinguishes the theme 6 variant from its two siblings.
            TableStyle ret = new TableStyle(sheets.TableStyles, "PivotStyleLight11");

            // The mapping is identical to Light10's, from styles[11] on WholeTable down to
            // styles[0] on SecondRowSubheading.
            ret.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            ret.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            ret.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            ret.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            ret.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            ret.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            ret.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            ret.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            ret.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[3]);
            ret.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[2]);
            ret.Add(TableStyleElementType.FirstRowSubheading, 1, styles[1]);
            ret.Add(TableStyleElementType.SecondRowSubheading, 1, styles[0]);

            return ret;
        }

        /// <summary>
        /// Returns PivotStyleLight12. It matches CreatePivotTableStyleLight10 line for line, with
        /// theme 7 wherever that method uses theme 5, and keeps the same 12 slots and mapping.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight12(WorksheetCollection sheets)
        {
             Style style = null;

            Style[] styles = new Style[12];
            int i = 0;
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            // styles[1], later FirstRowSubheading, has a theme 7 fill at tint 0.7999816888943144
            // and a thin 0x0 border on theme 0.
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 0, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 7, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 7, 0.7999816888943144);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(0x1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(0x2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 7, 0.5999938962981048);
            // styles[6] and styles[7] are the column and row stripes. Their four thin borders use
            // the untinted theme 7 and tint 0.5999938962981048 respectively.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 7, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x3, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0x5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0x0, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style = new Style(sheets);
            styles[i++] = style;
            style.SetReadBorder(0x4, "thin", ColorType.Theme, 7, 0.000000000000000);
            // styles[9], later GrandTotalRow, and styles[10], later HeaderRow, differ only in the
            // thin theme 0 0x7 border on styles[10].
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 7, 0.000000000000000);
            style = new Style(sheets);
            styles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0x0, ColorType.Theme, 1, 0.000000000000000);
            style.SetReadBorder(0x3, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x4, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x5, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x0, "medium", ColorType.Theme, 7, 0.000000000000000);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 0, 0.000000000000000);
            // styles[11], later WholeTable, darkens slot 0x0 to theme 7 at tint -0.249977111117893
            // and adds a light theme 7 0x7 border.
            style = new Style(sheets);
            styles[i++] = style;
            style.SetColor(0x0, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(0x7, "thin", ColorType.Theme, 7, 0.7999816888943144);

            // This name distinguishes the theme 7 variant from Light10 and Light11.
            TableStyle ret = new TableStyle(sheets.TableStyles, "PivotStyleLight12");

            // The mapping is the same reversed order as in Light10 and Light11, from styles[11] on
            // WholeTable down to styles[0] on SecondRowSubheading.
            ret.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            ret.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            ret.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            ret.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            ret.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            ret.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            ret.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            ret.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            ret.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[3]);
            ret.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[2]);
            ret.Add(TableStyleElementType.FirstRowSubheading, 1, styles[1]);
            ret.Add(TableStyleElementType.SecondRowSubheading, 1, styles[0]);

            // Returns the new TableStyle. As with every factory here, each call builds fresh Style
            // objects and a fresh TableStyle.
            return ret;
        }

    }
}

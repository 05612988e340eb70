/*
 * Creates the built-in dark pivot table styles, with one static factory method per style, each
 * returning a new TableStyle that carries the style's fixed name. Each method creates a fixed
 * number of Style objects against the given WorksheetCollection and records them in an array in
 * creation order using a post-incremented counter. It then sets bold, fill pattern, theme colors
 * and borders on each Style. Finally it attaches them to a new TableStyle built on
 * sheets.TableStyles, reading the array backwards so that the last Style built goes to WholeTable.
 * The methods share no state, and each call builds fresh objects. Dark3 through Dark7 follow one
 * ten-style recipe with theme index 5 to 9, and Dark27 and Dark28 follow a twelve-style recipe
 * with theme index 8 and 9.
 */
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Tables
{
    /// <summary>
    /// Holds only static factories and no fields, so the methods can be called in any order. Each
    /// call returns a TableStyle backed by Style objects that no other call shares.
    /// </summary>
    internal class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Builds twelve styles and maps them onto twelve pivot elements, from PageFieldLabels for
        /// the first one built to WholeTable for the last. Every themed color here uses theme index
        /// 8 or 0; only the signed fractional argument, the bold flag and the borders differ
        /// between blocks. sheets.TableStyles is dereferenced before returning, so a null sheets
        /// ends in a NullReferenceException there at the latest.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark27(WorksheetCollection sheets)
        {
            // val is reused for every block. Because it can be assigned null, Style is a reference
            // type, so storing it in val2 before setting its properties still leaves the
            // configured object in the array.
            Style val = null;
            // The length 12 must equal the number of blocks below. One extra block throws
            // IndexOutOfRangeException at val2[num++], and one block fewer leaves a null slot that
            // is later passed to Add.
            var val2 = new Style[12];
            // Each block post-increments num, so the first block lands in val2[0] and num is 12
            // after the twelfth.
            int num = 0;

            // Block 0, later used for PageFieldLabels, gets a solid pattern with color slots 1 and
            // 2 both at theme 8 and the same negative argument. Blocks 8 and 10 start from this
            // same fill.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            val.SetColor(2, ColorType.Theme, 8, -0.249977111117893);

            // Block 1, for SecondRowSubheading, is bold with slot 0 at theme 0. Blocks 2, 3 and 5
            // repeat these two settings exactly but stay separate objects, so editing one
            // element's style leaves the others unchanged.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            // Block 2, for FirstRowSubheading, is the same as block 1.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            // Block 3, for SecondSubtotalRow, is the same as block 1.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            // Block 4, for FirstSubtotalRow, sets only slot 0, at theme 8 with a positive
            // argument; it has no pattern, bold or border.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 8, 0.7999816888943144);

            // Block 5, for FirstHeaderCell, is the same as block 1.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            // Blocks 6 and 7, for SecondColumnStripe and SecondRowStripe, get an identical solid
            // fill at theme 8 with a positive argument. Blocks 0, 8 and 10 use the negative one
            // instead.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 8, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 8, 0.3999755851924192);

            // Block 8, for FirstColumn, uses the same fill as block 0, with no font or border
            // change.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            val.SetColor(2, ColorType.Theme, 8, -0.249977111117893);

            // Block 9, for GrandTotalRow, is block 1's bold theme 0 text plus a medium border at
            // index 5. SetReadBorder takes the border index first, then the line style by name,
            // then the color.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.SetReadBorder(5, "medium", ColorType.Theme, 0);

            // Block 10, for HeaderRow, is block 0's fill plus a medium border at index 0 in theme
            // 0.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            val.SetColor(2, ColorType.Theme, 8, -0.249977111117893);
            val.SetReadBorder(0, "medium", ColorType.Theme, 0);

            // Block 11, for WholeTable, combines slot 0 with a positive argument and slots 1 and 2
            // through the three-argument overload with no fractional value. It then adds a thin
            // border at index 8.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 8, 0.7999816888943144);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8);
            val.SetColor(2, ColorType.Theme, 8);
            val.SetReadBorder(8, "thin", ColorType.Theme, 0);

            // The name string is the only identifier this method gives the style.
            // CreatePivotTableStyleDark28 passes its own name through identical wiring.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark27");
            // Indexes run from 11 down to 0, so this list must be edited together with the block
            // order above. Swapping two blocks silently swaps the elements they style.
            val3.Add(TableStyleElementType.WholeTable, 1, val2[11]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[10]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[9]);
            val3.Add(TableStyleElementType.FirstColumn, 1, val2[8]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.FirstHeaderCell, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.SecondSubtotalRow, 1, val2[3]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[0]);

            return val3;
        }

        /// <summary>
        /// Repeats CreatePivotTableStyleDark27 call for call, with theme index 9 in place of 8 and
        /// the name PivotStyleDark28. Calls at theme 0 stay at 0, so editing one method needs the
        /// same edit in the other to keep the pair matched.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark28(WorksheetCollection sheets)
        {
            Style val = null;
            // Twelve slots, one per block, under the same bound rule as in Dark27: the block count
            // and this length must agree.
            var val2 = new Style[12];
            int num = 0;

            // Block 0, for PageFieldLabels, gets a solid fill at theme 9 with the negative
            // argument, also used by blocks 8 and 10.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            val.SetColor(2, ColorType.Theme, 9, -0.249977111117893);

            // Blocks 1, 2, 3 and 5 are identical bold theme 0 styles for the two row subheadings,
            // the second subtotal row and the first header cell.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            // Block 4, for FirstSubtotalRow, sets only slot 0, at theme 9.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 9, 0.7999816888943144);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);

            // Blocks 6 and 7, the column and row stripes, share one positive-argument fill.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 9, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 9, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            val.SetColor(2, ColorType.Theme, 9, -0.249977111117893);

            // Block 9, for GrandTotalRow, has a medium border at index 5 in theme 0.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.SetReadBorder(5, "medium", ColorType.Theme, 0);

            // Block 10, for HeaderRow, has block 0's fill plus a medium border at index 0.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            val.SetColor(2, ColorType.Theme, 9, -0.249977111117893);
            val.SetReadBorder(0, "medium", ColorType.Theme, 0);

            // Block 11, for WholeTable, uses three-argument fills at theme 9 and a thin border at
            // index 8.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 9, 0.7999816888943144);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9);
            val.SetColor(2, ColorType.Theme, 9);
            val.SetReadBorder(8, "thin", ColorType.Theme, 0);
            // Created right after the last block, when num is 12 and every slot of val2 is filled;
            // num is not read again.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark28");
            // Same reverse mapping as Dark27: val2[11] goes to WholeTable and val2[0] to
            // PageFieldLabels.
            val3.Add(TableStyleElementType.WholeTable, 1, val2[11]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[10]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[9]);
            val3.Add(TableStyleElementType.FirstColumn, 1, val2[8]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.FirstHeaderCell, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.SecondSubtotalRow, 1, val2[3]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[0]);

            return val3;

        }

        /// <summary>
        /// Builds ten styles on theme index 5 and maps them onto ten elements. Unlike the
        /// twelve-style recipe, it has no FirstColumn, FirstHeaderCell or SecondSubtotalRow entry
        /// and adds PageFieldValues. Blocks are created in the reverse of the Add order, so block 0
        /// becomes PageFieldValues and block 9 becomes WholeTable. Dark4 to Dark7 repeat every call
        /// with 5 replaced by 6, 7, 8 and 9, while theme 0 and theme 1 calls stay as they are.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark3(WorksheetCollection sheets)
        {
            Style val = null;
            // Ten entries for ten blocks. An added block without a longer array throws at
            // val2[num++].
            var val2 = new Style[10];
            // Declared with var here but int in the twelve-style methods; both are int.
            var num = 0;

            // Block 0, for PageFieldValues, has slot 0 at theme 0, a solid fill at theme 5 with a
            // negative argument, and a thin border at index 7 in that same color.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 5, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 5, -0.499984740745262);

            // Block 1, for PageFieldLabels, is identical to block 0 apart from the bold font.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 5, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 5, -0.499984740745262);

            // Block 2, for SecondRowSubheading, is bold with slot 0 at theme 1 and no fill or
            // border.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);

            // Block 3, for FirstRowSubheading, is block 2's bold theme 1 text plus a light fill.
            // Its thin borders at indexes 5 and 0 use a smaller fractional argument than the fill,
            // so the two colors differ.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            val.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            val.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.3999755851924192);
            val.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);

            // Block 4, for FirstSubtotalRow, is bold theme 1 text with one thin border at index 0
            // and no fill.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.7999816888943144);

            // Block 5, for SecondColumnStripe, has borders only, at indexes 3 and 4, and no fill
            // or font change.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.7999816888943144);
            val.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.7999816888943144);

            // Block 6, for SecondRowStripe, has a fill only. Row stripes and column stripes here
            // differ as fill versus borders.
            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 5, 0.3999755851924192);

            // Block 7, for GrandTotalRow, has block 1's bold text and fill but not its border.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 5, -0.499984740745262);

            // Block 8, for HeaderRow, is block 7 plus two thin borders. The index 0 border uses
            // the overload without a fractional argument, while the index 7 border repeats the
            // fill's negative value.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 5, -0.499984740745262);
            val.SetReadBorder(0, "thin", ColorType.Theme, 5);
            val.SetReadBorder(7, "thin", ColorType.Theme, 5, -0.499984740745262);

            // Block 9, for WholeTable, is non-bold theme 1 text on a fill whose argument, about
            // 0.6, lies between the stripe value near 0.4 and the subheading value near 0.8, with
            // a thin border at index 7.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            val.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);
            val.SetReadBorder(7, "thin", ColorType.Theme, 5, 0.7999816888943144);
            // Created right after block 9, so num is 10 here and every val2 slot is set.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark3");
            // Reads val2[9] down to val2[0]; PageFieldValues is the last Add and takes the first
            // style built.
            val3.Add(TableStyleElementType.WholeTable, 1, val2[9]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[8]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[3]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldValues, 1, val2[0]);
            return val3;
        }

        /// <summary>
        /// Same ten blocks and element mapping as CreatePivotTableStyleDark3, with theme index 6 in
        /// every call that used 5 and the name PivotStyleDark4. Calls at theme 0 and 1 are
        /// unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark4(WorksheetCollection sheets)
        {
            Style val = null;
            // Ten slots for ten blocks, with the same bound rule as Dark3.
            var val2 = new Style[10];
            var num = 0;

            // Block 0 maps to PageFieldValues, and block 1 below, its bold twin, maps to
            // PageFieldLabels.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 6, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 6, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 6, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 6, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            val.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            val.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.3999755851924192);
            val.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.7999816888943144);

            // Block 5, the column stripe, again has borders only, at indexes 3 and 4.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.7999816888943144);
            val.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.7999816888943144);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 6, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 6, -0.499984740745262);

            // Header block: as in Dark3, the index 0 border uses the overload with no fractional
            // argument.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 6, -0.499984740745262);
            val.SetReadBorder(0, "thin", ColorType.Theme, 6);
            val.SetReadBorder(7, "thin", ColorType.Theme, 6, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            val.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
            val.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.7999816888943144);
            // The name differs from Dark3 only in its digit, and the Add list below is identical.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark4");
            val3.Add(TableStyleElementType.WholeTable, 1, val2[9]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[8]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[3]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldValues, 1, val2[0]);
            return val3;
        }

        /// <summary>
        /// Same ten-block recipe as CreatePivotTableStyleDark3, with theme index 7 in place of 5
        /// and the name PivotStyleDark5. Text colors at theme 0 and 1 are unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark5(WorksheetCollection sheets)
        {
            Style val = null;
            // Ten slots; the block count below must stay at ten.
            var val2 = new Style[10];
            var num = 0;

            // Block 0 becomes PageFieldValues, with a negative-argument fill at theme 7 and a
            // matching thin border at index 7.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 7, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 7, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 7, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 7, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            val.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            val.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.3999755851924192);
            val.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.7999816888943144);

            // Block 5, the column stripe, has borders only.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.7999816888943144);
            val.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.7999816888943144);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 7, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 7, -0.499984740745262);

            // Header block, with a plain theme 7 border at index 0 and a negative-argument border
            // at index 7.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 7, -0.499984740745262);
            val.SetReadBorder(0, "thin", ColorType.Theme, 7);
            val.SetReadBorder(7, "thin", ColorType.Theme, 7, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            val.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
            val.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.7999816888943144);
            // Mapping is identical to Dark3 and Dark4: val2[9] goes to WholeTable and val2[0] to
            // PageFieldValues.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark5");
            val3.Add(TableStyleElementType.WholeTable, 1, val2[9]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[8]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[3]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldValues, 1, val2[0]);
            return val3;
        }

        /// <summary>
        /// Same ten-block recipe as CreatePivotTableStyleDark3, with theme index 8 and the name
        /// PivotStyleDark6. It shares theme 8 with CreatePivotTableStyleDark27 but none of that
        /// method's element set or fill arguments.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark6(WorksheetCollection sheets)
        {
            Style val = null;
            // Ten slots, matching the ten blocks below.
            var val2 = new Style[10];
            var num = 0;

            // Block 0, for PageFieldValues, has a theme 8 fill with a negative argument.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 8, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 8, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 8, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 8, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            val.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            val.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
            val.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.7999816888943144);

            val = new Style(sheets);
            val2[num++] = val;
            val.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.7999816888943144);
            val.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.7999816888943144);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 8, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 8, -0.499984740745262);

            // Header block: bold theme 0 text, a plain theme 8 border at index 0 and a darker
            // border at index 7.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 8, -0.499984740745262);
            val.SetReadBorder(0, "thin", ColorType.Theme, 8);
            val.SetReadBorder(7, "thin", ColorType.Theme, 8, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            val.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
            val.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.7999816888943144);

            // Created once all ten slots are filled; num is 10 and is not read again.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark6");
            val3.Add(TableStyleElementType.WholeTable, 1, val2[9]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[8]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[3]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldValues, 1, val2[0]);

            return val3;
        }

        /// <summary>
        /// Same ten-block recipe as CreatePivotTableStyleDark3, with theme index 9 and the name
        /// PivotStyleDark7. It shares theme 9 with CreatePivotTableStyleDark28 but uses the
        /// ten-element mapping.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleDark7(WorksheetCollection sheets)
        {
            Style val = null;
            // Ten slots; the block count and this length must agree.
            var val2 = new Style[10];
            var num = 0;

            // Block 0, for PageFieldValues, has a theme 9 fill with a negative argument and a
            // matching border at index 7.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 9, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 9, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 9, -0.499984740745262);
            val.SetReadBorder(7, "thin", ColorType.Theme, 9, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            val.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            val.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
            val.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 1);
            val.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.7999816888943144);

            // Block 5, the column stripe, has borders only, at indexes 3 and 4.
            val = new Style(sheets);
            val2[num++] = val;
            val.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.7999816888943144);
            val.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.7999816888943144);

            val = new Style(sheets);
            val2[num++] = val;
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, 0.3999755851924192);
            val.SetColor(2, ColorType.Theme, 9, 0.3999755851924192);

            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 9, -0.499984740745262);

            // Header block, with mixed border overloads as in every method of this recipe.
            val = new Style(sheets);
            val2[num++] = val;
            val.Font.IsBold = true;
            val.SetColor(0, ColorType.Theme, 0);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, -0.499984740745262);
            val.SetColor(2, ColorType.Theme, 9, -0.499984740745262);
            val.SetReadBorder(0, "thin", ColorType.Theme, 9);
            val.SetReadBorder(7, "thin", ColorType.Theme, 9, -0.499984740745262);

            val = new Style(sheets);
            val2[num++] = val;
            val.SetColor(0, ColorType.Theme, 1);
            val.Pattern = BackgroundType.Solid;
            val.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            val.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);
            val.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.7999816888943144);

            // Reverse mapping: val2[9] goes to WholeTable and val2[0] to PageFieldValues.
            var val3 = new TableStyle(sheets.TableStyles, "PivotStyleDark7");
            val3.Add(TableStyleElementType.WholeTable, 1, val2[9]);
            val3.Add(TableStyleElementType.HeaderRow, 1, val2[8]);
            val3.Add(TableStyleElementType.GrandTotalRow, 1, val2[7]);
            val3.Add(TableStyleElementType.SecondRowStripe, 1, val2[6]);
            val3.Add(TableStyleElementType.SecondColumnStripe, 1, val2[5]);
            val3.Add(TableStyleElementType.FirstSubtotalRow, 1, val2[4]);
            val3.Add(TableStyleElementType.FirstRowSubheading, 1, val2[3]);
            val3.Add(TableStyleElementType.SecondRowSubheading, 1, val2[2]);
            val3.Add(TableStyleElementType.PageFieldLabels, 1, val2[1]);
            val3.Add(TableStyleElementType.PageFieldValues, 1, val2[0]);
            // Returns the new style; this class has no field that keeps a reference to it.
            return val3;
        }
    }
}

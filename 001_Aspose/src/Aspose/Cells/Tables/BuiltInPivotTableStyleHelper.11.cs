/*
 * Builds built-in pivot table styles by hand, one static factory per style name, each returning a
 * new TableStyle constructed with the workbook's TableStyles collection. Every factory works in
 * two phases. First it creates a run of Style objects in a fixed order and stores each in a local
 * array as it goes. Then it hands those array slots to the TableStyle, one per element type, in
 * reverse order, so the last style built becomes the whole-table style. The Medium18 to Medium21
 * factories match line for line except for the theme index they use (6, 7, 8, 9), while Medium2
 * and Medium22 map to different element sets; no state is shared between calls.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

namespace Aspose.Cells.Tables
{
    /// <summary>
    /// Holds only static factories and no fields, so a caller needs nothing but the
    /// WorksheetCollection against which every Style and the TableStyle are created.
    /// </summary>
    internal class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Returns a new TableStyle named PivotStyleMedium18 holding 13 element styles. Theme index
        /// 6 drives every fill and border except the theme 1 borders of the page field elements and
        /// the theme 0 and 1 colors of the header and grand total.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium18(WorksheetCollection sheets)
        {
            // s is only a cursor: each block below replaces it with a new Style, so the null start
            // value is never read.
            Style s = null;
            // The length must equal the number of Style blocks below, 13 here. One extra block
            // makes ss[index++] throw IndexOutOfRangeException, and one fewer leaves ss[12] null
            // when it is passed for WholeTable.
            Style[] ss = new Style[13];
            // Counts the blocks built so far; after the last block it reaches 13, the array
            // length.
            int index = 0;
            s = new Style(sheets);
            // The Style is stored before it is configured. Because Style is a reference type, the
            // calls that follow through s change the same object the array slot holds.
            ss[index++] = s;
            // ss[0], later used for PageFieldValues, gets only two thin borders. ss[1] below
            // repeats exactly these calls for PageFieldLabels, so the two elements look alike but
            // are separate objects.
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            // The even slots ss[2] and ss[4] set bold text with slot 0 at plain theme 1. The odd
            // slots ss[3] and ss[5] also pass 0.499984740745262, so the subheading and subtotal
            // elements alternate between these two variants.
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            // ss[6] (FirstSubtotalRow) is the first block to use theme index 6; it adds one thin
            // border with index 0 on top of bold theme 1 text.
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);
            // ss[7] (FirstSubtotalColumn) combines a slot 0 text color with a solid fill at theme
            // 6 and 0.5999938962981048; its three borders use 0.3999755851924192 instead.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            // Every block that sets slots 1 and 2 sets Pattern to Solid first and gives both slots
            // the same arguments; blocks without a fill leave Pattern untouched.
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.3999755851924192);
            s.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.3999755851924192);
            // ss[8] and ss[9] share the same fill (theme 6, 0.7999816888943144). They differ only
            // in which border indexes get the thin line: 3 and 4 for FirstColumnStripe, and 5 and
            // 0 for FirstRowStripe.
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            s.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);
            // ss[10] and ss[11] are identical and serve GrandTotalRow and HeaderRow. Each fills
            // with theme 1, sets slot 0 to theme 0 and passes "none" for border indexes 3, 4 and
            // 8.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            // The "none" calls pass no color arguments, using the two-argument form of
            // SetReadBorder.
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            // ss[12], the last block, becomes WholeTable; it reuses the stripe fill of ss[8] and
            // ss[9] and gives border indexes 3, 4 and 8 a thin line.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(8, "thin", ColorType.Theme, 6, 0.5999938962981048);
            // This name string and the theme index are the only differences between the Medium18,
            // Medium19, Medium20 and Medium21 factories.
            TableStyle ts = new TableStyle(sheets.TableStyles, "PivotStyleMedium18");
            // Slots are read back in reverse build order, ss[12] down to ss[0], so inserting or
            // removing a block in the middle shifts every element after it. Every Add passes 1 as
            // its second argument.
            ts.Add(TableStyleElementType.WholeTable, 1, ss[12]);
            ts.Add(TableStyleElementType.HeaderRow, 1, ss[11]);
            ts.Add(TableStyleElementType.GrandTotalRow, 1, ss[10]);
            ts.Add(TableStyleElementType.FirstRowStripe, 1, ss[9]);
            ts.Add(TableStyleElementType.FirstColumnStripe, 1, ss[8]);
            // Here FirstSubtotalColumn takes ss[7]; Medium2 puts FirstHeaderCell at this point in
            // its list instead, so the element list is not shared across all factories.
            ts.Add(TableStyleElementType.FirstSubtotalColumn, 1, ss[7]);
            ts.Add(TableStyleElementType.FirstSubtotalRow, 1, ss[6]);
            ts.Add(TableStyleElementType.SecondSubtotalRow, 1, ss[5]);
            ts.Add(TableStyleElementType.FirstRowSubheading, 1, ss[4]);
            ts.Add(TableStyleElementType.SecondRowSubheading, 1, ss[3]);
            ts.Add(TableStyleElementType.ThirdRowSubheading, 1, ss[2]);
            ts.Add(TableStyleElementType.PageFieldLabels, 1, ss[1]);
            ts.Add(TableStyleElementType.PageFieldValues, 1, ss[0]);
            // A new TableStyle and 13 new Style objects are created on each call.
            return ts;
        }

        /// <summary>
        /// Same build and mapping as CreatePivotTableStyleMedium18, giving PivotStyleMedium19, with
        /// theme index 7 in place of 6. Each factory repeats all 13 blocks inline, so an edit made
        /// to one is not picked up by the others.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium19(WorksheetCollection sheets)
        {
            Style s = null;
            // As in Medium18, the 13 slots match the 13 Style blocks one for one.
            Style[] ss = new Style[13];
            int index = 0;
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            // First use of theme index 7 in this factory. From here through ss[12], every theme 7
            // call mirrors the theme 6 call at the same position in Medium18.
            s.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.3999755851924192);
            s.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.3999755851924192);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            s.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(8, "thin", ColorType.Theme, 7, 0.5999938962981048);
            // Apart from this name and the theme index, the mapping below matches Medium18's, from
            // ss[12] down to ss[0].
            TableStyle ts = new TableStyle(sheets.TableStyles, "PivotStyleMedium19");
            ts.Add(TableStyleElementType.WholeTable, 1, ss[12]);
            ts.Add(TableStyleElementType.HeaderRow, 1, ss[11]);
            ts.Add(TableStyleElementType.GrandTotalRow, 1, ss[10]);
            ts.Add(TableStyleElementType.FirstRowStripe, 1, ss[9]);
            ts.Add(TableStyleElementType.FirstColumnStripe, 1, ss[8]);
            ts.Add(TableStyleElementType.FirstSubtotalColumn, 1, ss[7]);
            ts.Add(TableStyleElementType.FirstSubtotalRow, 1, ss[6]);
            ts.Add(TableStyleElementType.SecondSubtotalRow, 1, ss[5]);
            ts.Add(TableStyleElementType.FirstRowSubheading, 1, ss[4]);
            ts.Add(TableStyleElementType.SecondRowSubheading, 1, ss[3]);
            ts.Add(TableStyleElementType.ThirdRowSubheading, 1, ss[2]);
            ts.Add(TableStyleElementType.PageFieldLabels, 1, ss[1]);
            ts.Add(TableStyleElementType.PageFieldValues, 1, ss[0]);
            return ts;
        }

        /// <summary>
        /// Returns PivotStyleMedium2, built from 13 styles on theme index 4. FirstHeaderCell and
        /// FirstColumnSubheading replace the FirstSubtotalColumn and ThirdRowSubheading entries of
        /// the Medium18 family, and several blocks pass negative values after the theme index.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium2(WorksheetCollection sheets)
        {
            Style s = null;
            Style[] ss = new Style[13];
            int index = 0;
            s = new Style(sheets);
            ss[index++] = s;
            // ss[0] and ss[1] repeat the same two thin borders, here with theme 4 and
            // 0.7999816888943144 rather than the plain theme 1 of the Medium18 family.
            s.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.7999816888943144);
            s.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.7999816888943144);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.7999816888943144);
            s.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.7999816888943144);
            // ss[2] (SecondRowSubheading) has a solid fill and one thin border in plain theme 4.
            // ss[3] (FirstRowSubheading) fills with the same theme at 0.3999755851924192 and adds
            // border index 7.
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
            s.SetReadBorder(0, "thin", ColorType.Theme, 4);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 4, 0.3999755851924192);
            s.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.7999816888943144);
            s.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.3999755851924192);
            // ss[4], used for FirstColumnSubheading, sets nothing but a single thin border with
            // 0.5999938962981048.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.5999938962981048);
            // ss[5] (SecondSubtotalRow) is the only block here with a theme 0 fill, using the
            // negative value -0.1499984740745262. ss[6] (FirstSubtotalRow) pairs bold theme 0 text
            // with the 0.3999755851924192 fill of ss[3].
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            s.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, 0.3999755851924192);
            s.SetColor(2, ColorType.Theme, 4, 0.3999755851924192);
            // ss[7], mapped to FirstHeaderCell, only sets bold text with slot 0 at theme 0.
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0);
            // ss[8] and ss[9] are the stripes and carry borders only, with no fill. Both use theme
            // 4 with -0.249977111117893, on border indexes 3 and 4 for the column stripe and 5, 0
            // and 7 for the row stripe.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 4, -0.249977111117893);
            s.SetReadBorder(4, "thin", ColorType.Theme, 4, -0.249977111117893);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 4, -0.249977111117893);
            s.SetReadBorder(0, "thin", ColorType.Theme, 4, -0.249977111117893);
            s.SetReadBorder(7, "thin", ColorType.Theme, 4, -0.249977111117893);
            // ss[10] (GrandTotalRow) is the only block in this class that passes "double" as the
            // border string; all others pass "thin" or "none".
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s.SetReadBorder(5, "double", ColorType.Theme, 4, -0.249977111117893);
            // ss[11] (HeaderRow) fills with the same theme index and value used on the stripe
            // borders, theme 4 and -0.249977111117893.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 4, -0.249977111117893);
            s.SetReadBorder(7, "thin", ColorType.Theme, 4, -0.249977111117893);
            // ss[12] (WholeTable) has no fill; it sets slot 0 to theme 1 and one thin border with
            // index 7.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.7999816888943144);
            TableStyle ts = new TableStyle(sheets.TableStyles, "PivotStyleMedium2");
            // Same reverse mapping as the other 13-slot factories, but the sixth and ninth Add
            // calls differ, so ss[7] and ss[4] land on FirstHeaderCell and FirstColumnSubheading
            // here.
            ts.Add(TableStyleElementType.WholeTable, 1, ss[12]);
            ts.Add(TableStyleElementType.HeaderRow, 1, ss[11]);
            ts.Add(TableStyleElementType.GrandTotalRow, 1, ss[10]);
            ts.Add(TableStyleElementType.FirstRowStripe, 1, ss[9]);
            ts.Add(TableStyleElementType.FirstColumnStripe, 1, ss[8]);
            ts.Add(TableStyleElementType.FirstHeaderCell, 1, ss[7]);
            ts.Add(TableStyleElementType.FirstSubtotalRow, 1, ss[6]);
            ts.Add(TableStyleElementType.SecondSubtotalRow, 1, ss[5]);
            ts.Add(TableStyleElementType.FirstColumnSubheading, 1, ss[4]);
            ts.Add(TableStyleElementType.FirstRowSubheading, 1, ss[3]);
            ts.Add(TableStyleElementType.SecondRowSubheading, 1, ss[2]);
            ts.Add(TableStyleElementType.PageFieldLabels, 1, ss[1]);
            ts.Add(TableStyleElementType.PageFieldValues, 1, ss[0]);
            return ts;
        }

        /// <summary>
        /// Same build and mapping as CreatePivotTableStyleMedium18, giving PivotStyleMedium20, with
        /// theme index 8 in place of 6.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium20(WorksheetCollection sheets)
        {
            Style s = null;
            Style[] ss = new Style[13];
            int index = 0;
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            // Theme index 8 starts here and replaces 6 at every later position.
            s.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            s.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(8, "thin", ColorType.Theme, 8, 0.5999938962981048);
            // Only this name and theme 8 separate this factory from Medium18, Medium19 and
            // Medium21.
            TableStyle ts = new TableStyle(sheets.TableStyles, "PivotStyleMedium20");
            ts.Add(TableStyleElementType.WholeTable, 1, ss[12]);
            ts.Add(TableStyleElementType.HeaderRow, 1, ss[11]);
            ts.Add(TableStyleElementType.GrandTotalRow, 1, ss[10]);
            ts.Add(TableStyleElementType.FirstRowStripe, 1, ss[9]);
            ts.Add(TableStyleElementType.FirstColumnStripe, 1, ss[8]);
            ts.Add(TableStyleElementType.FirstSubtotalColumn, 1, ss[7]);
            ts.Add(TableStyleElementType.FirstSubtotalRow, 1, ss[6]);
            ts.Add(TableStyleElementType.SecondSubtotalRow, 1, ss[5]);
            ts.Add(TableStyleElementType.FirstRowSubheading, 1, ss[4]);
            ts.Add(TableStyleElementType.SecondRowSubheading, 1, ss[3]);
            ts.Add(TableStyleElementType.ThirdRowSubheading, 1, ss[2]);
            ts.Add(TableStyleElementType.PageFieldLabels, 1, ss[1]);
            ts.Add(TableStyleElementType.PageFieldValues, 1, ss[0]);
            return ts;
        }

        /// <summary>
        /// Same build and mapping as CreatePivotTableStyleMedium18, giving PivotStyleMedium21, with
        /// theme index 9 in place of 6.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium21(WorksheetCollection sheets)
        {
            Style s = null;
            Style[] ss = new Style[13];
            int index = 0;
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 1);
            s.SetReadBorder(0, "thin", ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            // Theme index 9 starts here and replaces 6 at every later position.
            s.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);
            s.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            s.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1);
            s.SetColor(2, ColorType.Theme, 1);
            s.SetReadBorder(3, "none");
            s.SetReadBorder(4, "none");
            s.SetReadBorder(8, "none");
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            s.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.5999938962981048);
            s.SetReadBorder(8, "thin", ColorType.Theme, 9, 0.5999938962981048);
            // Only this name and theme 9 separate this factory from Medium18, Medium19 and
            // Medium20.
            TableStyle ts = new TableStyle(sheets.TableStyles, "PivotStyleMedium21");
            ts.Add(TableStyleElementType.WholeTable, 1, ss[12]);
            ts.Add(TableStyleElementType.HeaderRow, 1, ss[11]);
            ts.Add(TableStyleElementType.GrandTotalRow, 1, ss[10]);
            ts.Add(TableStyleElementType.FirstRowStripe, 1, ss[9]);
            ts.Add(TableStyleElementType.FirstColumnStripe, 1, ss[8]);
            ts.Add(TableStyleElementType.FirstSubtotalColumn, 1, ss[7]);
            ts.Add(TableStyleElementType.FirstSubtotalRow, 1, ss[6]);
            ts.Add(TableStyleElementType.SecondSubtotalRow, 1, ss[5]);
            ts.Add(TableStyleElementType.FirstRowSubheading, 1, ss[4]);
            ts.Add(TableStyleElementType.SecondRowSubheading, 1, ss[3]);
            ts.Add(TableStyleElementType.ThirdRowSubheading, 1, ss[2]);
            ts.Add(TableStyleElementType.PageFieldLabels, 1, ss[1]);
            ts.Add(TableStyleElementType.PageFieldValues, 1, ss[0]);
            return ts;
        }

        /// <summary>
        /// Returns PivotStyleMedium22 from only 10 styles, all on themes 0 and 1. It maps them to a
        /// different element set: FirstColumn plus the second row and column stripes, with no
        /// PageFieldValues, first stripes, FirstSubtotalColumn, or second and third row
        /// subheadings.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium22(WorksheetCollection sheets)
        {
            Style s = null;
            // Sized 10 to match the ten blocks below, so the reverse mapping starts at ss[9], not
            // ss[12]. Copying the Add list from a 13-slot factory would read past the end of this
            // array.
            Style[] ss = new Style[10];
            int index = 0;
            // ss[0] (PageFieldLabels) combines bold text, slot 0 at theme 1 with
            // 0.499984740745262, and a solid theme 0 fill with -0.249977111117893; ss[6] below
            // repeats all of these for FirstColumn.
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 0, -0.249977111117893);
            // ss[1], ss[2] and ss[3] are identical bold theme 1 text styles, for
            // FirstRowSubheading, SecondSubtotalRow and FirstSubtotalRow.
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1);
            // ss[4] and ss[5] are identical fill-only styles for the two second stripes, using the
            // same theme 0 fill as ss[0].
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 0, -0.249977111117893);
            s = new Style(sheets);
            ss[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 0, -0.249977111117893);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 0, -0.249977111117893);
            // ss[7] (GrandTotalRow) is bold text only, and ss[8] (HeaderRow) adds a thin theme 0
            // border with index 0 to the same text.
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s = new Style(sheets);
            ss[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "thin", ColorType.Theme, 0);
            // ss[9] (WholeTable) is the only block here that fills with -0.1499984740745262 and
            // sets border index 8; it sets a text color without bold.
            s = new Style(sheets);
            ss[index++] = s;
            s.SetColor(0, ColorType.Theme, 1, 0.499984740745262);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            s.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            s.SetReadBorder(8, "thin", ColorType.Theme, 0);
            // Ten Add calls follow, one per slot, so every style built above is used exactly once.
            TableStyle ts = new TableStyle(sheets.TableStyles, "PivotStyleMedium22");
            ts.Add(TableStyleElementType.WholeTable, 1, ss[9]);
            ts.Add(TableStyleElementType.HeaderRow, 1, ss[8]);
            ts.Add(TableStyleElementType.GrandTotalRow, 1, ss[7]);
            ts.Add(TableStyleElementType.FirstColumn, 1, ss[6]);
            ts.Add(TableStyleElementType.SecondRowStripe, 1, ss[5]);
            ts.Add(TableStyleElementType.SecondColumnStripe, 1, ss[4]);
            ts.Add(TableStyleElementType.FirstSubtotalRow, 1, ss[3]);
            ts.Add(TableStyleElementType.SecondSubtotalRow, 1, ss[2]);
            ts.Add(TableStyleElementType.FirstRowSubheading, 1, ss[1]);
            ts.Add(TableStyleElementType.PageFieldLabels, 1, ss[0]);
            return ts;
        }
    }
}

/*
 * Builds the built-in pivot table styles named PivotStyleMedium23 through PivotStyleMedium28, plus
 * PivotStyleMedium3, as TableStyle objects for a given WorksheetCollection. Each method follows
 * the same pattern. It creates a fixed number of Style objects one after another into a local
 * array and sets bold, colors, pattern and borders on each. It then wraps them in a new TableStyle
 * and attaches them to element types by array position, in reverse build order. The six
 * Medium23–28 methods share one layout and differ only in their accent theme index and name
 * string, while Medium3 uses thirteen styles and a different set of elements. No state is kept
 * between calls, so every call returns a freshly built TableStyle whose Style objects belong to
 * that call alone.
 */
namespace Aspose.Cells.Tables
{
    partial class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Builds PivotStyleMedium23 from ten styles whose accent colors all come from theme index
        /// 4, while theme indexes 0 and 1 are used for plain colors. The styles fill slots 0 to 9
        /// in build order and are then read back from 9 down to 0, so the last style built becomes
        /// WholeTable and the first becomes PageFieldLabels. The same sheets object is given to
        /// every Style and supplies sheets.TableStyles for the result, so a null sheets fails at
        /// the latest when that property is read.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium23(WorksheetCollection sheets)
        {
            // Reassigned at each build, so the setter calls that follow always act on the style
            // just stored in the array, never on an earlier one.
            Style style = null;
            // Post-increment counter: each build stores into the current slot and then advances
            // it. The first style therefore lands in slot 0, and after all ten builds the counter
            // equals 10.
            int index = 0;
            // The size must match the number of builds below. One build too many throws
            // IndexOutOfRangeException, and one too few leaves a null slot that is still passed to
            // Add.
            Style[] styleArray = new Style[10];
            // Slot 0, used for PageFieldLabels: bold, with color 0 darkened from theme 4 and
            // colors 1 and 2 lightened from theme 4. With ColorType.Theme, the last argument is a
            // tint on the theme color: negative values such as -0.2499 darken it and positive ones
            // such as 0.5999 lighten it.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
            // Throughout this file, colors 1 and 2 are set only after the pattern is made solid,
            // and they always get the same theme index and tint as each other.
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            // Slots 1, 2 and 3 get identical settings: bold, with color 0 in theme index 1 at tint
            // 0. Each is still a separate Style object, so changing the look of one element does
            // not touch the other two.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            // Slots 4 and 5 both give a solid theme 4 fill at tint 0.5999 with no bold or color 0.
            // They become SecondColumnStripe and SecondRowStripe respectively.
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            // Slot 6 repeats slot 0's settings exactly and is used for FirstColumn, so that column
            // matches PageFieldLabels.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
            // Slot 7, for GrandTotalRow, keeps the bold darkened color 0 of slot 0 but sets no
            // pattern or fill colors.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
            // Slot 8, for HeaderRow, is slot 7 plus one thin border at index 0, colored from theme
            // 0 with no tint.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // Slot 9, for WholeTable, is the only style here with the lighter 0.7999 fill and the
            // only one with border index 8. It sets the darkened color 0 without bold.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 4, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
            style.SetReadBorder(8, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // The element mapping reads slots from last to first. If a build above is added,
            // removed or moved, every index below must be shifted with it, or elements quietly
            // receive the wrong style.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium23");
            // Every Add in this file passes 1 as its second argument; only the element type and
            // the style differ between calls.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[0]);
            return tableStyle;
        }

        /// <summary>
        /// Same build as PivotStyleMedium23, with theme index 5 wherever that method uses 4; the
        /// theme 0 and theme 1 colors are left unchanged. Trace: the first build uses theme 5 at
        /// tint -0.2499 for color 0 and 0.5999 for the fill, and ends up as PageFieldLabels.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium24(WorksheetCollection sheets)
        {
            Style style = null;
            int index = 0;
            // Ten slots again, one for each of the ten Add calls at the end.
            Style[] styleArray = new Style[10];
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            // Slot 6 copies slot 0 exactly, so FirstColumn and PageFieldLabels look the same.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            // This border at index 0 uses theme 0 with tint 0, so it does not follow the theme 5
            // accent used by the rest of this style.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(8, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // Trace: the ninth build (counter 8 before its increment) is the bold style with the
            // border, and it is read back below as styleArray[8] for HeaderRow.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium24");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleMedium25 with theme index 6 as its accent. Apart from that index and
        /// the name string, every setting and every slot mapping matches the Medium23 method.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium25(WorksheetCollection sheets)
        {
            Style style = null;
            int index = 0;
            Style[] styleArray = new Style[10];
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            // Slots 4 and 5 are the stripe fills: slot 4 goes to SecondColumnStripe and slot 5
            // goes to SecondRowStripe.
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // The last build, left in slot 9 with the counter then at 10, is the WholeTable style
            // with the lighter fill and border index 8.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(8, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium25");
            // Ten Add calls, each reading a different slot, so every style built above is used
            // exactly once.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleMedium26, taking the accent fills, the darkened color 0 and the lighter
        /// whole-table fill from theme index 7. The slot layout is unchanged from the other
        /// Medium2x methods.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium26(WorksheetCollection sheets)
        {
            Style style = null;
            int index = 0;
            Style[] styleArray = new Style[10];
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            // Three bold styles with color 0 in theme index 1 at tint 0. They are later used for
            // FirstRowSubheading, SecondSubtotalRow and FirstSubtotalRow.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // Sets color 0 without bold, unlike slots 7 and 8, which share its darkened tint.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(8, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // The name passed here is the only string that tells this style apart from the other
            // methods; the styles themselves differ only by theme index.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium26");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleMedium27, identical in shape to the Medium23 method but with theme
        /// index 8 as its accent.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium27(WorksheetCollection sheets)
        {
            Style style = null;
            int index = 0;
            Style[] styleArray = new Style[10];
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            // Slot 6 combines bold, a darkened color 0 and a solid 0.5999 fill, and is used for
            // FirstColumn.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
            style.SetReadBorder(8, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // Slots are read back in reverse: WholeTable takes slot 9 and PageFieldLabels takes
            // slot 0.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium27");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleMedium28, the last of the Medium2x set in this file, using theme index
        /// 9 for every accent color.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium28(WorksheetCollection sheets)
        {
            Style style = null;
            int index = 0;
            Style[] styleArray = new Style[10];
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // The whole-table style combines a darkened color 0, a fill at tint 0.7999 and a thin
            // border at index 8 in untinted theme 0.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
            style.SetReadBorder(8, "thin", Aspose.Cells.ColorType.Theme, 0, 0d);
            // Each Add below reads one of slots 9 down to 0, matching the build order above.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium28");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleMedium3 from thirteen styles around theme index 5. Compared with the
        /// Medium2x layout, it adds FirstRowStripe, FirstColumnStripe, FirstHeaderCell,
        /// FirstColumnSubheading, SecondRowSubheading and PageFieldValues, and leaves out
        /// FirstColumn, SecondRowStripe and SecondColumnStripe. Ten of its thirteen styles set
        /// borders and only five set a fill. As elsewhere, slots are mapped in reverse, so slot 12
        /// is WholeTable and slot 0 is PageFieldValues.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium3(WorksheetCollection sheets)
        {
            Style style = null;
            int index = 0;
            // Thirteen slots. The counter must reach exactly 13 after the last build, or the Add
            // calls will meet a null slot or the builds will overrun the array.
            Style[] styleArray = new Style[13];
            // Slots 0 and 1 are identical: thin borders at indexes 5 and 0 in theme 5 at tint
            // 0.7999. They become PageFieldValues and PageFieldLabels.
            styleArray[index++] = style = new Style(sheets);
            style.SetReadBorder(5, "thin", Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            styleArray[index++] = style = new Style(sheets);
            style.SetReadBorder(5, "thin", Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            // Slot 2, for SecondRowSubheading, is a light solid theme 5 fill with a border at
            // index 0 in theme 5 at tint 0.
            styleArray[index++] = style = new Style(sheets);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 5, 0d);
            // Slot 3, for FirstRowSubheading, sets color 0 in theme 0 over a 0.3999 fill and has
            // two borders with different tints: index 0 is light, and index 7 matches the fill.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0d);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(7, "thin", Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
            // Slot 4, for FirstColumnSubheading, sets only one border, at index 0, at tint 0.5999.
            styleArray[index++] = style = new Style(sheets);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
            // Slot 5, for SecondSubtotalRow, is the only style whose fill comes from theme 0,
            // darkened by tint -0.1499; it is bold with color 0 in theme 1.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
            // Slot 6, for FirstSubtotalRow, is bold with color 0 in theme 0 on the same 0.3999
            // theme 5 fill as slot 3, but has no borders.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0d);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
            // Slot 7, for FirstHeaderCell, is bold with color 0 in theme 0 and has no fill or
            // border.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0d);
            // Slot 8, for FirstColumnStripe, draws borders only at indexes 3 and 4, both darkened
            // theme 5.
            styleArray[index++] = style = new Style(sheets);
            style.SetReadBorder(3, "thin", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(4, "thin", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            // Slot 9, for FirstRowStripe, draws borders at indexes 5, 0 and 7, all darkened theme
            // 5 at tint -0.2499.
            styleArray[index++] = style = new Style(sheets);
            style.SetReadBorder(5, "thin", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(0, "thin", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(7, "thin", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            // Slot 10, for GrandTotalRow, is bold and has the only double border in this file, at
            // index 5.
            styleArray[index++] = style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            style.SetReadBorder(5, "double", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            // Slot 11, for HeaderRow, sets color 0 in theme 0 on a solid fill darkened from theme
            // 5, with a border at index 7 in that same color.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0d);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(7, "thin", Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
            // Slot 12, the last build and the WholeTable style, sets color 0 in theme 1 and one
            // light border at index 7, with no fill.
            styleArray[index++] = style = new Style(sheets);
            style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0d);
            style.SetReadBorder(7, "thin", Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
            // From here each slot is read once, from 12 down to 0. Changing the number of builds
            // above means changing both the array size and each index in these calls.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleMedium3");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styleArray[12]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styleArray[11]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styleArray[10]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styleArray[9]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styleArray[8]);
            tableStyle.Add(TableStyleElementType.FirstHeaderCell, 1, styleArray[7]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styleArray[6]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styleArray[5]);
            tableStyle.Add(TableStyleElementType.FirstColumnSubheading, 1, styleArray[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styleArray[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styleArray[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styleArray[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styleArray[0]);
            return tableStyle;
        }
    }
}

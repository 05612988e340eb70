/*
 * Builds built-in pivot table style definitions as TableStyle objects, with one static factory
 * method per named style. Each method takes the WorksheetCollection that every new Style and the
 * resulting TableStyle are built against. A method fills a fixed-size Style array in block order
 * through a local index counter, setting boldness, colors, a solid pattern and border lines on
 * each Style. It then creates a TableStyle from sheets.TableStyles under a fixed name and maps
 * pivot element types to array slots with Add, passing 1 as the second argument in every call.
 * Only the slot number links the two phases, so block order decides which element gets which
 * Style, and Dark10 to Dark13 differ only in the theme index of their colored parts (5, 6, 7 and
 * 8).
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using System.Drawing;
namespace Aspose.Cells.Tables
{
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

using Aspose.Cells;
using System.Drawing;

/// <summary>
///  class to built in pivot table style.
/// </summary>
internal partial class BuiltInPivotTableStyleHelper
{
    /// <summary>
    /// Builds the style named "None" from two Styles that use one gray color for all their borders.
    /// Only the page field labels and values get the Style with an extra border at index 7, while
    /// the other eighteen element types mapped below all receive slot 0.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleNone(WorksheetCollection sheets)
    {
        // s holds the Style being configured; each block first stores the new instance in arr and
        // then reassigns s, so the setter calls that follow act on the object already sitting in
        // the array.
        Style s = null;
        // Two slots for the two blocks below. A third block would make arr[index++] throw
        // IndexOutOfRangeException, and a missing block would leave slot 1 null when it reaches
        // Add.
        Style[] arr = new Style[2];
        int index = 0;
        {
            // Slot 0 has four thin borders at indices 3, 4, 5 and 0, with no fill or font change.
            s = new Style(sheets);
            arr[index++] = s;
            // Color.FromArgb(0, 171, 171, 171) has alpha 0, so ToArgb yields 0x00ABABAB, that is
            // 171·65536 + 171·256 + 171 = 11250603, and the same int and trailing 0.0 are passed
            // for every border in this method.
            s.SetReadBorder(3, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(4, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(5, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(0, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
        }
        {
            // Slot 1 repeats slot 0's four borders and adds a fifth at index 7, so the page field
            // cells differ from the rest only by that one line.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(4, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(5, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(0, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
            s.SetReadBorder(7, "thin", ColorType.RGB, System.Drawing.Color.FromArgb(0, 171, 171, 171).ToArgb(), 0.0);
        }
        //Create the table style
        TableStyle ts1 = new TableStyle(sheets.TableStyles, "None");
        // The same arr[0] instance is passed to eighteen Add calls here, so the whole table,
        // headers, subtotals, subheadings and grand totals all refer to one Style object.
        ts1.Add(TableStyleElementType.WholeTable, 1, arr[0]);
        // Page field labels and values share slot 1, the only Style in this method with the index
        // 7 border.
        ts1.Add(TableStyleElementType.PageFieldLabels, 1, arr[1]);
        ts1.Add(TableStyleElementType.PageFieldValues, 1, arr[1]);
        ts1.Add(TableStyleElementType.FirstColumn, 1, arr[0]);
        ts1.Add(TableStyleElementType.HeaderRow, 1, arr[0]);
        ts1.Add(TableStyleElementType.FirstHeaderCell, 1, arr[0]);
        ts1.Add(TableStyleElementType.FirstSubtotalColumn, 1, arr[0]);
        ts1.Add(TableStyleElementType.SecondSubtotalColumn, 1, arr[0]);
        ts1.Add(TableStyleElementType.ThirdSubtotalColumn, 1, arr[0]);
        ts1.Add(TableStyleElementType.FirstSubtotalRow, 1, arr[0]);
        ts1.Add(TableStyleElementType.SecondSubtotalRow, 1, arr[0]);
        ts1.Add(TableStyleElementType.ThirdSubtotalRow, 1, arr[0]);
        ts1.Add(TableStyleElementType.FirstColumnSubheading, 1, arr[0]);
        ts1.Add(TableStyleElementType.SecondColumnSubheading, 1, arr[0]);
        ts1.Add(TableStyleElementType.ThirdColumnSubheading, 1, arr[0]);
        ts1.Add(TableStyleElementType.FirstRowSubheading, 1, arr[0]);
        ts1.Add(TableStyleElementType.SecondRowSubheading, 1, arr[0]);
        ts1.Add(TableStyleElementType.ThirdRowSubheading, 1, arr[0]);
        ts1.Add(TableStyleElementType.GrandTotalColumn, 1, arr[0]);
        ts1.Add(TableStyleElementType.GrandTotalRow, 1, arr[0]);
        // Every call creates new Style objects and a new TableStyle; this method keeps no cache
        // between calls.
        return ts1;

    }


    /// <summary>
    /// Builds "PivotStyleDark1" from ten Styles. The slots are filled 0 to 9 in block order and
    /// handed out in reverse, so slot 9 becomes the whole table and slot 0 the page field values.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark1(WorksheetCollection sheets)
    {
        Style s = null;
        // Ten slots for ten blocks; the count must stay equal to the number of blocks for the same
        // reason as in the None style.
        Style[] arr = new Style[10];
        int index = 0;
        {
            // Slot 0, the page field values, sets theme 0 at color index 0 and a solid pattern.
            // Its indices 1 and 2 both use theme 1 with 0.499984740745262, and it has a thin
            // border at index 7 with that same theme and value.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(7, "thin", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            // Slot 1, the page field labels, matches slot 0 apart from the bold font.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(7, "thin", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            // Slot 2, the second row subheading, has only a bold font with theme 1 at color index
            // 0, and no pattern or border.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
        }
        {
            // Slot 3, the first row subheading, is bold with a solid theme 0 fill at
            // -0.1499984740745262. Its thin borders at 5 and 0 use theme 0 at the more negative
            // -0.3499862666707358.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            s.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            s.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.3499862666707358);
            s.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.3499862666707358);

        }
        {
            // Slot 4, the first subtotal row, is bold and keeps only slot 3's index 0 border,
            // without the fill.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.3499862666707358);

        }
        {
            // Slot 5, the second column stripe, has two thin borders at indices 3 and 4 with theme
            // 0 at -0.1499984740745262 and no fill.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.1499984740745262);
            s.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.1499984740745262);

        }
        {
            // Slot 6, the second row stripe, is a solid fill only. It reuses the
            // -0.3499862666707358 value that slot 3 uses for its borders.
            s = new Style(sheets);
            arr[index++] = s;
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            s.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

        }
        {
            // Slot 7, the grand total row, has the bold fill of slot 1 without any border.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
        }
        {
            // Slot 8, the header row, adds two borders to slot 7's bold fill: one at index 0 with
            // theme 0 at 0.0, and one at index 7 matching the fill.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.499984740745262);
            s.SetColor(2, ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "thin", ColorType.Theme, 0, 0.0);
            s.SetReadBorder(7, "thin", ColorType.Theme, 1, 0.499984740745262);

        }
        {
            // Slot 9, the whole table, sets theme 1 at color index 0 over a solid theme 0 fill at
            // -0.249977111117893, with a thin index 7 border from theme 0 at -0.1499984740745262.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
            s.SetColor(2, ColorType.Theme, 0, -0.249977111117893);
            s.SetReadBorder(7, "thin", ColorType.Theme, 0, -0.1499984740745262);
        }
        //Create the table style
        TableStyle ts1 = new TableStyle(sheets.TableStyles, "PivotStyleDark1");
        // Mapping runs from the last slot down. Inserting or reordering a block above shifts every
        // slot number, so each arr index here must move with it. Element types not listed, such as
        // FirstColumnStripe, get no entry from this method.
        ts1.Add(TableStyleElementType.WholeTable, 1, arr[9]);
        ts1.Add(TableStyleElementType.HeaderRow, 1, arr[8]);
        ts1.Add(TableStyleElementType.GrandTotalRow, 1, arr[7]);
        ts1.Add(TableStyleElementType.SecondRowStripe, 1, arr[6]);
        ts1.Add(TableStyleElementType.SecondColumnStripe, 1, arr[5]);
        ts1.Add(TableStyleElementType.FirstSubtotalRow, 1, arr[4]);
        ts1.Add(TableStyleElementType.FirstRowSubheading, 1, arr[3]);
        ts1.Add(TableStyleElementType.SecondRowSubheading, 1, arr[2]);
        ts1.Add(TableStyleElementType.PageFieldLabels, 1, arr[1]);
        ts1.Add(TableStyleElementType.PageFieldValues, 1, arr[0]);
        return ts1;

    }

    /// <summary>
    /// Builds "PivotStyleDark10" from thirteen separate Style instances. Theme 1 supplies the text,
    /// the medium outlines and the header and total fills, while theme 5 supplies the light fills
    /// and stripe borders. Slots are mapped in reverse, as in Dark1.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark10(WorksheetCollection sheets)
    {
        Style s = null;
        // Thirteen slots for thirteen blocks. Adding a block means raising this count and
        // renumbering the whole mapping at the end.
        Style[] arr = new Style[13];
        int index = 0;
        {
            // Slot 0, the page field values, has medium borders at indices 4, 5 and 0 from theme 1
            // at 0.499984740745262.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            // Slot 1, the page field labels, has the same medium borders, but at index 3 instead
            // of 4.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            // Slot 2, the second row subheading, is bold text in theme 1 and nothing else.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
        }
        {
            // Slot 3, the first row subheading, is bold with a solid theme 5 fill at
            // 0.5999938962981048. Its medium index 0 border also uses theme 5, but at
            // 0.7999816888943144.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);
            s.SetReadBorder(0, "medium", ColorType.Theme, 5, 0.7999816888943144);
        }
        {
            // Slot 4 is the third column subheading and slot 5 below is the second column
            // subheading. They carry the same single medium border at index 5 but remain separate
            // instances.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 5, 0.7999816888943144);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 5, 0.7999816888943144);
        }
        {
            // Slot 6, the first subtotal row, has slot 3's bold fill without its border.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);
        }
        {
            // Slots 7 and 8, the second and first column stripes, are identical: thin borders at 3
            // and 4 in theme 5 at 0.3999755851924192.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.3999755851924192);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.3999755851924192);

        }
        {
            // Slot 9, the second row stripe, has thin borders at 5 and 0 in theme 5 at
            // 0.5999938962981048, the same value the subheading fill uses.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.5999938962981048);

        }
        {
            // Slots 10 and 11, the grand total row and the header row, have equal settings: bold
            // with theme 0 at color index 0 over a solid theme 1 fill at 0.249977111117893.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            // Slot 12, the whole table, sets theme 1 at color index 0 over a solid theme 5 fill at
            // 0.7999816888943144. It has medium borders at all four indices 3, 4, 5 and 0 from
            // theme 1, combining the edges that slots 0 and 1 each partly carry.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

        }
        //Create the table style
        TableStyle ts1 = new TableStyle(sheets.TableStyles, "PivotStyleDark10");
        // Each element type here receives the slot of its block, counted from zero in block order.
        // The block comments above name the type each slot ends up with.
        ts1.Add(TableStyleElementType.WholeTable, 1, arr[12]);
        ts1.Add(TableStyleElementType.HeaderRow, 1, arr[11]);
        ts1.Add(TableStyleElementType.GrandTotalRow, 1, arr[10]);
        ts1.Add(TableStyleElementType.SecondRowStripe, 1, arr[9]);
        ts1.Add(TableStyleElementType.FirstColumnStripe, 1, arr[8]);
        ts1.Add(TableStyleElementType.SecondColumnStripe, 1, arr[7]);
        ts1.Add(TableStyleElementType.FirstSubtotalRow, 1, arr[6]);
        ts1.Add(TableStyleElementType.SecondColumnSubheading, 1, arr[5]);
        ts1.Add(TableStyleElementType.ThirdColumnSubheading, 1, arr[4]);
        ts1.Add(TableStyleElementType.FirstRowSubheading, 1, arr[3]);
        ts1.Add(TableStyleElementType.SecondRowSubheading, 1, arr[2]);
        ts1.Add(TableStyleElementType.PageFieldLabels, 1, arr[1]);
        ts1.Add(TableStyleElementType.PageFieldValues, 1, arr[0]);
        return ts1;

    }

    /// <summary>
    /// Builds "PivotStyleDark11" block for block and slot for slot like Dark10, with theme index 6
    /// wherever Dark10 uses 5. A layout change made in only one of the four Dark10 to Dark13
    /// methods leaves the others different.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark11(WorksheetCollection sheets)
    {
        Style s = null;
        // Thirteen slots, filled and mapped exactly as in Dark10.
        Style[] arr = new Style[13];
        int index = 0;
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
        }
        {
            // Slot 3, the first row subheading: the bold theme 6 fill at 0.5999938962981048 and
            // the medium index 0 border at 0.7999816888943144 follow Dark10's pattern with theme
            // 6.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(0, "medium", ColorType.Theme, 6, 0.7999816888943144);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 6, 0.7999816888943144);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 6, 0.7999816888943144);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
        }
        {
            // Slots 7 and 8 are again two identical thin stripe borders, here in theme 6 at
            // 0.3999755851924192.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.3999755851924192);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.3999755851924192);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            // Slot 12, the whole table, is the theme 6 counterpart of Dark10's slot 12: a light
            // fill framed by four medium theme 1 borders.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

        }
        //Create the table style
        TableStyle ts1 = new TableStyle(sheets.TableStyles, "PivotStyleDark11");
        // The mapping is the same list as Dark10, so both methods give each element type the same
        // slot number.
        ts1.Add(TableStyleElementType.WholeTable, 1, arr[12]);
        ts1.Add(TableStyleElementType.HeaderRow, 1, arr[11]);
        ts1.Add(TableStyleElementType.GrandTotalRow, 1, arr[10]);
        ts1.Add(TableStyleElementType.SecondRowStripe, 1, arr[9]);
        ts1.Add(TableStyleElementType.FirstColumnStripe, 1, arr[8]);
        ts1.Add(TableStyleElementType.SecondColumnStripe, 1, arr[7]);
        ts1.Add(TableStyleElementType.FirstSubtotalRow, 1, arr[6]);
        ts1.Add(TableStyleElementType.SecondColumnSubheading, 1, arr[5]);
        ts1.Add(TableStyleElementType.ThirdColumnSubheading, 1, arr[4]);
        ts1.Add(TableStyleElementType.FirstRowSubheading, 1, arr[3]);
        ts1.Add(TableStyleElementType.SecondRowSubheading, 1, arr[2]);
        ts1.Add(TableStyleElementType.PageFieldLabels, 1, arr[1]);
        ts1.Add(TableStyleElementType.PageFieldValues, 1, arr[0]);
        return ts1;

    }

    /// <summary>
    /// Builds "PivotStyleDark12" with Dark10's layout, using theme index 7 for every colored fill
    /// and stripe border.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark12(WorksheetCollection sheets)
    {
        Style s = null;
        // Thirteen slots whose block order must stay aligned with the reverse-order mapping at the
        // end.
        Style[] arr = new Style[13];
        int index = 0;
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);

        }
        {
            // Slot 3, the first row subheading, is bold with a solid theme 7 fill and a medium
            // theme 7 border at index 0.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(0, "medium", ColorType.Theme, 7, 0.7999816888943144);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 7, 0.7999816888943144);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 7, 0.7999816888943144);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
        }
        {
            // Slots 7 and 8, the column stripes, carry identical thin borders at 3 and 4 in theme
            // 7.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.3999755851924192);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.3999755851924192);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            // Slot 12, the whole table, has a solid theme 7 fill at 0.7999816888943144 inside four
            // medium theme 1 borders.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

        }
        //Create the table style
        TableStyle ts1 = new TableStyle(sheets.TableStyles, "PivotStyleDark12");
        // Same slot-to-element mapping as Dark10 and Dark11.
        ts1.Add(TableStyleElementType.WholeTable, 1, arr[12]);
        ts1.Add(TableStyleElementType.HeaderRow, 1, arr[11]);
        ts1.Add(TableStyleElementType.GrandTotalRow, 1, arr[10]);
        ts1.Add(TableStyleElementType.SecondRowStripe, 1, arr[9]);
        ts1.Add(TableStyleElementType.FirstColumnStripe, 1, arr[8]);
        ts1.Add(TableStyleElementType.SecondColumnStripe, 1, arr[7]);
        ts1.Add(TableStyleElementType.FirstSubtotalRow, 1, arr[6]);
        ts1.Add(TableStyleElementType.SecondColumnSubheading, 1, arr[5]);
        ts1.Add(TableStyleElementType.ThirdColumnSubheading, 1, arr[4]);
        ts1.Add(TableStyleElementType.FirstRowSubheading, 1, arr[3]);
        ts1.Add(TableStyleElementType.SecondRowSubheading, 1, arr[2]);
        ts1.Add(TableStyleElementType.PageFieldLabels, 1, arr[1]);
        ts1.Add(TableStyleElementType.PageFieldValues, 1, arr[0]);
        return ts1;

    }

    /// <summary>
    /// Builds "PivotStyleDark13" with Dark10's layout, using theme index 8 for every colored fill
    /// and stripe border.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark13(WorksheetCollection sheets)
    {
        Style s = null;
        // Thirteen slots, filled in block order by the index counter; the count must match the
        // number of blocks.
        Style[] arr = new Style[13];
        int index = 0;
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);

        }
        {
            // Slot 3, the first row subheading, is bold with a solid theme 8 fill at
            // 0.5999938962981048 and a medium index 0 border at 0.7999816888943144.
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(0, "medium", ColorType.Theme, 8, 0.7999816888943144);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 8, 0.7999816888943144);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "medium", ColorType.Theme, 8, 0.7999816888943144);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            s.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
        }
        {
            // Slots 7 and 8, the column stripes, carry identical thin borders at 3 and 4 in theme
            // 8 at 0.3999755851924192.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            s.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.5999938962981048);
            s.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);

        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            s = new Style(sheets);
            arr[index++] = s;
            s.Font.IsBold = true;
            s.SetColor(0, ColorType.Theme, 0, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            s.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
        }
        {
            // Slot 12, the whole table, has a solid theme 8 fill at 0.7999816888943144 framed by
            // medium theme 1 borders at indices 3, 4, 5 and 0.
            s = new Style(sheets);
            arr[index++] = s;
            s.SetColor(0, ColorType.Theme, 1, 0.0);
            s.Pattern = BackgroundType.Solid;
            s.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            s.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            s.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.499984740745262);
            s.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.499984740745262);

        }
        //Create the table style
        TableStyle ts1 = new TableStyle(sheets.TableStyles, "PivotStyleDark13");
        // Same reverse mapping as the other Dark methods: slot 12 goes to the whole table and slot
        // 0 to the page field values.
        ts1.Add(TableStyleElementType.WholeTable, 1, arr[12]);
        ts1.Add(TableStyleElementType.HeaderRow, 1, arr[11]);
        ts1.Add(TableStyleElementType.GrandTotalRow, 1, arr[10]);
        ts1.Add(TableStyleElementType.SecondRowStripe, 1, arr[9]);
        ts1.Add(TableStyleElementType.FirstColumnStripe, 1, arr[8]);
        ts1.Add(TableStyleElementType.SecondColumnStripe, 1, arr[7]);
        ts1.Add(TableStyleElementType.FirstSubtotalRow, 1, arr[6]);
        ts1.Add(TableStyleElementType.SecondColumnSubheading, 1, arr[5]);
        ts1.Add(TableStyleElementType.ThirdColumnSubheading, 1, arr[4]);
        ts1.Add(TableStyleElementType.FirstRowSubheading, 1, arr[3]);
        ts1.Add(TableStyleElementType.SecondRowSubheading, 1, arr[2]);
        ts1.Add(TableStyleElementType.PageFieldLabels, 1, arr[1]);
        ts1.Add(TableStyleElementType.PageFieldValues, 1, arr[0]);
        // The returned TableStyle holds thirteen element entries, one per slot, and a new one is
        // built on every call.
        return ts1;

    }
}
}

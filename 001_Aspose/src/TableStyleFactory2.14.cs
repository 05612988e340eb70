/*
 * Builds two predefined table styles for a workbook, each from twelve new Style objects laid out
 * the same way. Each method fills a local array in creation order with bold fonts, solid patterns
 * and theme-colored properties. It then creates a TableStyle against worksheets.TableStyles under
 * a name read from StringTable and assigns the array to twelve element types in reverse order. The
 * two methods differ only in the theme indexes, the numeric values given to SetThemeColor and the
 * name key, so a layout change in one usually needs the same change in the other.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;
using System.Text;

/// <summary>
/// Holds no state; every call builds new Style and TableStyle objects, so two calls never share
/// style instances.
/// </summary>
internal sealed class TableStyleFactory2
{
    /// <summary>
    /// Builds the variant whose fills use theme index 0 with negative values, and returns the
    /// TableStyle without adding it to any collection itself.
    /// </summary>
    internal static TableStyle CreateGrayTableStyle2(WorksheetCollection worksheets)
    {
        Style style = null;
        // The size must equal the number of styles built below, which is twelve; a thirteenth
        // num++ would throw IndexOutOfRangeException.
        Style[] array = new Style[12];
        int num = 0;
        // Each block stores the new style at array[num] and then advances num, so creation order
        // sets the index: this first style is array[0], the next array[1], and so on up to
        // array[11].
        style = (array[num++] = new Style(worksheets));
        style.Pattern = BackgroundType.Solid;
        // Property indexes 1 and 2 always get the same theme and value here, and every block that
        // sets them also sets Pattern to Solid first.
        style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);
        style = (array[num++] = new Style(worksheets));
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 0, -0.249977111117893);
        style.SetThemeColor(2, ColorType.Theme, 0, -0.249977111117893);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // This overload takes an extra string from StringTable, and blocks 6 to 9 pass the same
        // key to set several property indexes with one theme value.
        style.SetThemeColor(3, StringTable.GetString(-301361020), ColorType.Theme, 0, -0.249977111117893);
        style.SetThemeColor(4, StringTable.GetString(-301361020), ColorType.Theme, 0, -0.249977111117893);
        style.SetThemeColor(5, StringTable.GetString(-301361020), ColorType.Theme, 0, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361020), ColorType.Theme, 0, -0.249977111117893);
        style = (array[num++] = new Style(worksheets));
        style.SetThemeColor(3, StringTable.GetString(-301361020), ColorType.Theme, 0, -0.1499984740745262);
        style.SetThemeColor(4, StringTable.GetString(-301361020), ColorType.Theme, 0, -0.1499984740745262);
        style = (array[num++] = new Style(worksheets));
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);
        style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 0, -0.249977111117893);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        // Index 0 is set twice on this style, first through the overload without a string and then
        // through the overload with a key.
        style.SetThemeColor(0, StringTable.GetString(-301361020), ColorType.Theme, 1, 0.499984740745262);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 1, 0.499984740745262);
        style.SetThemeColor(2, ColorType.Theme, 1, 0.499984740745262);
        style.SetThemeColor(5, StringTable.GetString(-301361020), ColorType.Theme, 1, 0.499984740745262);
        // The last style only sets index 0 to theme 1; at index 11 it becomes the WholeTable
        // style.
        style = (array[num++] = new Style(worksheets));
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // The name key is what tells this style apart from the one built by CreateBlueTableStyle2,
        // which uses a different key.
        TableStyle result = new TableStyle(worksheets.TableStyles, StringTable.GetString(-301185423));
        // Elements take the array in reverse creation order: index 11 goes to WholeTable and index
        // 0 to PageFieldValues, so a style inserted or removed above shifts every mapping below
        // unless both are edited together.
        result.SetElementStyle(TableStyleElementType.WholeTable, 1, array[11]);
        result.SetElementStyle(TableStyleElementType.HeaderRow, 1, array[10]);
        result.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, array[9]);
        result.SetElementStyle(TableStyleElementType.FirstRowStripe, 1, array[8]);
        result.SetElementStyle(TableStyleElementType.FirstColumnStripe, 1, array[7]);
        result.SetElementStyle(TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
        result.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, array[5]);
        result.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, array[4]);
        result.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, array[3]);
        result.SetElementStyle(TableStyleElementType.SecondRowSubheading, 1, array[2]);
        result.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, array[1]);
        // The first style built, a solid fill with theme 0, ends up on PageFieldValues, and
        // PageFieldLabels gets the identical second style.
        result.SetElementStyle(TableStyleElementType.PageFieldValues, 1, array[0]);
        return result;
    }

    /// <summary>
    /// Mirrors CreateGrayTableStyle2 block for block, swapping theme 0 for theme 4 in the fills and
    /// using positive values where the gray variant uses negative ones.
    /// </summary>
    internal static TableStyle CreateBlueTableStyle2(WorksheetCollection worksheets)
    {
        Style style = null;
        // Uses the same twelve-slot layout as the gray variant; its blocks must stay in the same
        // order for the reverse mapping at the end to hit the same element types.
        Style[] array = new Style[12];
        int num = 0;
        style = (array[num++] = new Style(worksheets));
        style.Pattern = BackgroundType.Solid;
        // Styles 0, 1 and 3 share this value, while style 5 uses a smaller positive value for the
        // same indexes, so the stripe and subtotal fills differ in shade.
        style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
        style = (array[num++] = new Style(worksheets));
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 4, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 4, 0.5999938962981048);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        style.SetThemeColor(3, StringTable.GetString(-301361020), ColorType.Theme, 4, 0.5999938962981048);
        style.SetThemeColor(4, StringTable.GetString(-301361020), ColorType.Theme, 4, 0.5999938962981048);
        style.SetThemeColor(5, StringTable.GetString(-301361020), ColorType.Theme, 4, 0.5999938962981048);
        style.SetThemeColor(0, StringTable.GetString(-301361020), ColorType.Theme, 4, 0.5999938962981048);
        style = (array[num++] = new Style(worksheets));
        // Unlike the gray variant, this block passes a second key (301361009) rather than the one
        // used in the block above.
        style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.3999755851924192);
        style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.3999755851924192);
        style = (array[num++] = new Style(worksheets));
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.3999755851924192);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.3999755851924192);
        style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.3999755851924192);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // Style 9, which becomes the GrandTotalRow style, is the only blue block that passes a
        // negative value with theme 4.
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361020), ColorType.Theme, 4, -0.249977111117893);
        style = (array[num++] = new Style(worksheets));
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        style.Pattern = BackgroundType.Solid;
        // A value of 0.0 here gives the header fill theme 4 unchanged, while the bold font at
        // index 0 uses theme 0.
        style.SetThemeColor(1, ColorType.Theme, 4, 0.0);
        style.SetThemeColor(2, ColorType.Theme, 4, 0.0);
        style.SetThemeColor(5, StringTable.GetString(-301361020), ColorType.Theme, 4, -0.249977111117893);
        style = (array[num++] = new Style(worksheets));
        style.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // A different StringTable key from the gray variant names this style.
        TableStyle result = new TableStyle(worksheets.TableStyles, StringTable.GetString(-301185447));
        // Same reverse assignment as the gray method: array[11] to WholeTable down to array[0] for
        // PageFieldValues, with the same second argument 1 on every call.
        result.SetElementStyle(TableStyleElementType.WholeTable, 1, array[11]);
        result.SetElementStyle(TableStyleElementType.HeaderRow, 1, array[10]);
        result.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, array[9]);
        result.SetElementStyle(TableStyleElementType.FirstRowStripe, 1, array[8]);
        result.SetElementStyle(TableStyleElementType.FirstColumnStripe, 1, array[7]);
        result.SetElementStyle(TableStyleElementType.FirstSubtotalColumn, 1, array[6]);
        result.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, array[5]);
        result.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, array[4]);
        result.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, array[3]);
        result.SetElementStyle(TableStyleElementType.SecondRowSubheading, 1, array[2]);
        result.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, array[1]);
        result.SetElementStyle(TableStyleElementType.PageFieldValues, 1, array[0]);
        // The caller receives the unregistered TableStyle and decides whether to add it to
        // worksheets.TableStyles.
        return result;
    }
}

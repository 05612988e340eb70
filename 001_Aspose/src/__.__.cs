/*
 * Builds named table styles for a worksheet collection. Five methods share one ten-style layout
 * and differ only in the theme index they colour with (5, 6, 7, 8 and 9) and the StringTable key
 * of the style name. A sixth method builds a thirteen-style layout on theme index 5. Each method
 * creates Style objects bound to the passed WorksheetCollection and stores them in a local array
 * in build order. It then creates a TableStyle against c.TableStyles and hands the entries to
 * table elements in reverse order, so the last style built becomes WholeTable. No state is kept
 * between calls, so the methods can run in any order and each returns a new TableStyle.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// Has only static methods and no fields, so there is nothing to instantiate; every method depends
/// solely on its WorksheetCollection argument.
/// </summary>
internal sealed class TableStyleFactory2
{
	/// <summary>
	/// Builds ten styles coloured with theme index 5 and returns a TableStyle named by StringTable
	/// key -301185821. c is dereferenced for c.TableStyles only after all ten styles are built, so
	/// a null c fails there if the Style constructor has not already failed.
	/// </summary>
	internal static TableStyle CreateAccent2TableStyle6(WorksheetCollection c)
    {
        Style style = null;
        // The array has exactly one slot per style built below, so num ends at 10. An eleventh
        // array[num++] without enlarging the array would throw IndexOutOfRangeException.
        Style[] array = new Style[10];
        int num = 0;
        // Each style is stored in the array before it is configured. The array holds the
        // reference, so the settings that follow still reach the stored object. Reassigning the
        // local variable to the next new Style leaves earlier entries untouched.
        style = new Style(c);
        // array[0] is bold, has slot 0 at theme 5 with -0.249977111117893, and has a solid fill
        // with slots 1 and 2 at theme 5 with 0.5999938962981048. It ends up on PageFieldLabels.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        // Every style in this file that sets slots 1 and 2 first sets Pattern to Solid, and always
        // gives both slots the same theme index and value.
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.5999938962981048);
        // array[1] to array[3] are identical: bold, with slot 0 at theme 1 and value 0. They go to
        // FirstRowSubheading, SecondSubtotalRow and FirstSubtotalRow respectively.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        // array[4] and array[5] set only the solid fill and no font settings. They become
        // SecondColumnStripe and SecondRowStripe.
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.5999938962981048);
        // array[6] repeats every setting of array[0] and is used for FirstColumn.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.5999938962981048);
        // array[7] is bold with slot 0 at theme 5 and -0.249977111117893, and it has no fill. It
        // becomes GrandTotalRow.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        // array[8] has the same bold slot-0 colour as array[7]. It also gets a second slot-0
        // colour through the overload that takes key -301361009, at theme 0 with 0. It becomes
        // HeaderRow.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // array[9] is the one style here that sets slot 0 without bold. Its fill uses
        // 0.7999816888943144 instead of the 0.5999938962981048 of the stripe styles. It becomes
        // WholeTable.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.7999816888943144);
        // Slot 8 is set only through the keyed overload, and in the ten-style methods only on the
        // style that becomes WholeTable.
        style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // The name key and theme index 5 are the only things that differ from the four methods
        // after this one.
        TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301185821));
        // Elements are assigned in reverse of construction, from array[9] to WholeTable down to
        // array[0] to PageFieldLabels. Reordering the build above without reordering these calls
        // would put styles on the wrong elements. The middle argument is 1 in every call in this
        // file.
        tableStyle.SetSingleFormatting(TableStyleElementType.WholeTable, 1, array[9]);
        tableStyle.SetSingleFormatting(TableStyleElementType.HeaderRow, 1, array[8]);
        tableStyle.SetSingleFormatting(TableStyleElementType.GrandTotalRow, 1, array[7]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumn, 1, array[6]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondRowStripe, 1, array[5]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondColumnStripe, 1, array[4]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstSubtotalRow, 1, array[3]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondSubtotalRow, 1, array[2]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowSubheading, 1, array[1]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldLabels, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Same ten-style layout and element mapping as CreateAccent2TableStyle6, but with theme index
    /// 6 in place of 5 and name key -301185846.
    /// </summary>
    internal static TableStyle CreateAccent3TableStyle6(WorksheetCollection c)
    {
        Style style = null;
        Style[] array = new Style[10];
        int num = 0;
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        // Every place the first method uses theme 5 uses theme 6 here. Theme 1 on array[1] to
        // array[3] and theme 0 in the keyed calls stay fixed across all five ten-style methods.
        style.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 6, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 6, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        // array[3], like array[1] and array[2], has no fill, so its look comes only from bold and
        // slot 0.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 6, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 6, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 6, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 6, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 6, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 6, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        // array[8] becomes HeaderRow; its keyed slot-0 call uses key -301361009 and theme 0,
        // exactly as in the other ten-style methods.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // array[9] becomes WholeTable, with a fill value of 0.7999816888943144 on theme 6.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 6, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 6, 0.7999816888943144);
        style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // Name key -301185846 distinguishes this style from its four siblings.
        TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301185846));
        // Same reverse mapping: array[9] goes to WholeTable and array[0] to PageFieldLabels.
        tableStyle.SetSingleFormatting(TableStyleElementType.WholeTable, 1, array[9]);
        tableStyle.SetSingleFormatting(TableStyleElementType.HeaderRow, 1, array[8]);
        tableStyle.SetSingleFormatting(TableStyleElementType.GrandTotalRow, 1, array[7]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumn, 1, array[6]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondRowStripe, 1, array[5]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondColumnStripe, 1, array[4]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstSubtotalRow, 1, array[3]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondSubtotalRow, 1, array[2]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowSubheading, 1, array[1]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldLabels, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Same ten-style layout as the methods above, with theme index 7 and name key -301185999.
    /// </summary>
    internal static TableStyle CreateAccent4TableStyle5(WorksheetCollection c)
    {
        Style style = null;
        Style[] array = new Style[10];
        int num = 0;
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        // array[0] and array[6] both get bold, slot 0 at theme 7 with -0.249977111117893, and a
        // theme-7 fill. They become PageFieldLabels and FirstColumn.
        style.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 7, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 7, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        // These two fill-only styles become SecondColumnStripe and SecondRowStripe.
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 7, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 7, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 7, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 7, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 7, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 7, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // The last style built, WholeTable, adds keyed slot 8 at theme 0.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 7, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 7, 0.7999816888943144);
        style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // Name key -301185999.
        TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301185999));
        tableStyle.SetSingleFormatting(TableStyleElementType.WholeTable, 1, array[9]);
        tableStyle.SetSingleFormatting(TableStyleElementType.HeaderRow, 1, array[8]);
        tableStyle.SetSingleFormatting(TableStyleElementType.GrandTotalRow, 1, array[7]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumn, 1, array[6]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondRowStripe, 1, array[5]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondColumnStripe, 1, array[4]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstSubtotalRow, 1, array[3]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondSubtotalRow, 1, array[2]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowSubheading, 1, array[1]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldLabels, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Same ten-style layout as the methods above, with theme index 8 and name key -301186024.
    /// </summary>
    internal static TableStyle CreateAccent5TableStyle5(WorksheetCollection c)
    {
        Style style = null;
        Style[] array = new Style[10];
        int num = 0;
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        // Theme index 8 replaces the accent index in every non-fixed colour call of this method.
        style.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 8, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 8, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 8, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 8, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 8, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 8, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 8, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 8, 0.5999938962981048);
        // array[7], bold with no fill, becomes GrandTotalRow.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);
        style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // Name key -301186024.
        TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186024));
        // Same reverse mapping as the other ten-style methods.
        tableStyle.SetSingleFormatting(TableStyleElementType.WholeTable, 1, array[9]);
        tableStyle.SetSingleFormatting(TableStyleElementType.HeaderRow, 1, array[8]);
        tableStyle.SetSingleFormatting(TableStyleElementType.GrandTotalRow, 1, array[7]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumn, 1, array[6]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondRowStripe, 1, array[5]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondColumnStripe, 1, array[4]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstSubtotalRow, 1, array[3]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondSubtotalRow, 1, array[2]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowSubheading, 1, array[1]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldLabels, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Same ten-style layout as the methods above, with theme index 9 and name key -301186041.
    /// </summary>
    internal static TableStyle CreateAccent6TableStyle5(WorksheetCollection c)
    {
        Style style = null;
        Style[] array = new Style[10];
        int num = 0;
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        // Theme index 9 replaces the accent index in every non-fixed colour call of this method.
        style.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 9, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 9, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 9, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 9, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 9, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 9, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 9, 0.5999938962981048);
        style.SetThemeColor(2, ColorType.Theme, 9, 0.5999938962981048);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // array[9], assigned to WholeTable, uses 0.7999816888943144 for its theme-9 fill.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);
        style.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0d);
        // Name key -301186041.
        TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301186041));
        // Same reverse mapping: array[9] to WholeTable down to array[0] to PageFieldLabels.
        tableStyle.SetSingleFormatting(TableStyleElementType.WholeTable, 1, array[9]);
        tableStyle.SetSingleFormatting(TableStyleElementType.HeaderRow, 1, array[8]);
        tableStyle.SetSingleFormatting(TableStyleElementType.GrandTotalRow, 1, array[7]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumn, 1, array[6]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondRowStripe, 1, array[5]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondColumnStripe, 1, array[4]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstSubtotalRow, 1, array[3]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondSubtotalRow, 1, array[2]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowSubheading, 1, array[1]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldLabels, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Builds thirteen styles coloured with theme index 5, apart from fixed theme 0 and 1 colours,
    /// and returns a TableStyle named by key -301185303. It covers FirstRowStripe,
    /// FirstColumnStripe, FirstHeaderCell, FirstColumnSubheading, SecondRowSubheading and
    /// PageFieldValues, which the ten-style methods leave unset. It does not set FirstColumn or
    /// either second stripe.
    /// </summary>
    internal static TableStyle CreatePivotTableStyle(WorksheetCollection c)
    {
        Style style = null;
        // There is one entry per SetSingleFormatting call below, so num reaches 13.
        Style[] array = new Style[13];
        int num = 0;
        // array[0] and array[1] are identical: keyed slots 5 and 0 at theme 5 with
        // 0.7999816888943144, and no font or fill. They become PageFieldValues and
        // PageFieldLabels.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.7999816888943144);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.7999816888943144);
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.7999816888943144);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.7999816888943144);
        // array[2] has a solid theme-5 fill at 0.7999816888943144 plus a keyed slot-0 colour at
        // theme 5 with 0. It becomes SecondRowSubheading.
        style = new Style(c);
        array[num++] = style;
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.7999816888943144);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.7999816888943144);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0d);
        // array[3] sets slot 0 through the plain overload (theme 0) and through the keyed overload
        // (theme 5 with 0.7999816888943144). It also sets keyed slot 7 to match its
        // 0.3999755851924192 fill. It becomes FirstRowSubheading.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 0, 0d);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.3999755851924192);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.3999755851924192);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.7999816888943144);
        style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.3999755851924192);
        // array[4] sets only a keyed slot-0 colour at 0.5999938962981048 and becomes
        // FirstColumnSubheading.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.5999938962981048);
        // array[5] is the only style in the file whose fill uses theme 0 rather than an accent
        // index, with value -0.1499984740745262. It becomes SecondSubtotalRow.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        style.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);
        // array[6] has a bold theme-0 slot 0 on a theme-5 fill at 0.3999755851924192 and becomes
        // FirstSubtotalRow.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 0, 0d);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, 0.3999755851924192);
        style.SetThemeColor(2, ColorType.Theme, 5, 0.3999755851924192);
        // array[7] is bold with slot 0 at theme 0 and nothing else. It becomes FirstHeaderCell.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 0, 0d);
        // array[8] and array[9] set only keyed colours at theme 5 with -0.249977111117893: slots 3
        // and 4, then slots 5, 0 and 7. They become FirstColumnStripe and FirstRowStripe.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 5, -0.249977111117893);
        style.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 5, -0.249977111117893);
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 5, -0.249977111117893);
        style.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, -0.249977111117893);
        style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 5, -0.249977111117893);
        // array[10] becomes GrandTotalRow. Its slot-5 call is the only one in the file that uses
        // key -301365089 instead of -301361009.
        style = new Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style.SetThemeColor(5, StringTable.GetString(-301365089), ColorType.Theme, 5, -0.249977111117893);
        // array[11] has a theme-0 slot 0 on a theme-5 fill at -0.249977111117893, with keyed slot
        // 7 given the same value. It becomes HeaderRow.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 0, 0d);
        style.Pattern = BackgroundType.Solid;
        style.SetThemeColor(1, ColorType.Theme, 5, -0.249977111117893);
        style.SetThemeColor(2, ColorType.Theme, 5, -0.249977111117893);
        style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 5, -0.249977111117893);
        // array[12], the last built, becomes WholeTable. It has a theme-1 slot 0 and a keyed slot
        // 7 at 0.7999816888943144, and no fill.
        style = new Style(c);
        array[num++] = style;
        style.SetThemeColor(0, ColorType.Theme, 1, 0d);
        style.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.7999816888943144);
        // Name key -301185303.
        TableStyle tableStyle = new TableStyle(c.TableStyles, StringTable.GetString(-301185303));
        // Same reverse mapping as the ten-style methods, over thirteen entries: array[12] to
        // WholeTable down to array[0] to PageFieldValues.
        tableStyle.SetSingleFormatting(TableStyleElementType.WholeTable, 1, array[12]);
        tableStyle.SetSingleFormatting(TableStyleElementType.HeaderRow, 1, array[11]);
        tableStyle.SetSingleFormatting(TableStyleElementType.GrandTotalRow, 1, array[10]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowStripe, 1, array[9]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumnStripe, 1, array[8]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstHeaderCell, 1, array[7]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstSubtotalRow, 1, array[6]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondSubtotalRow, 1, array[5]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstColumnSubheading, 1, array[4]);
        tableStyle.SetSingleFormatting(TableStyleElementType.FirstRowSubheading, 1, array[3]);
        tableStyle.SetSingleFormatting(TableStyleElementType.SecondRowSubheading, 1, array[2]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldLabels, 1, array[1]);
        tableStyle.SetSingleFormatting(TableStyleElementType.PageFieldValues, 1, array[0]);
        return tableStyle;
    }
}

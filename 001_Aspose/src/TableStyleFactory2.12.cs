/*
 * Builds five named table styles for a worksheet collection, each one a set of cell styles
 * attached to table element types. Every method follows the same path. It creates a fixed number
 * of Style objects bound to the collection, appends each to a local array through a running
 * counter, and configures the style just appended. It then creates a TableStyle named from the
 * string table and attaches the array entries to element types in the reverse of their creation
 * order. The methods share no state: each call makes new objects and returns the TableStyle, and
 * within a method the array index is the only link between a style's settings and the element it
 * formats.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// Holds only static builders that depend on nothing but their WorksheetCollection argument, so
/// none of the shown code creates an instance of it.
/// </summary>
internal sealed class TableStyleFactory2
{
    /// <summary>
    /// Builds a thirteen-element style whose colored parts all use theme index 4, with both
    /// positive and negative final values on that index. Theme indices 0 and 1 appear only in the
    /// calls without a string argument.
    /// </summary>
    internal static TableStyle BuildAccent1TableStyle(WorksheetCollection c)
    {
        Style e = null;
        // The length must equal the number of new Style blocks below, here thirteen. One block too
        // many throws IndexOutOfRangeException at g[i++]. One block too few leaves g[12] null, and
        // that null is what WholeTable would receive.
        Style[] g = new Style[13];
        // Running write position: each block stores its style at g[i] and then advances, so the
        // n-th block, counting from zero, always lands in g[n].
        int i = 0;
        e = new Style(c);
        // The reference is stored before any setter runs. Because Style is a class, the settings
        // applied through e afterwards still appear in g[0]. Blocks 0 and 1 get identical calls
        // but stay separate objects, one for PageFieldValues and one for PageFieldLabels.
        g[i++] = e;
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);
        e = new Style(c);
        g[i++] = e;
        // Wherever this class sets Pattern to Solid, the next two calls use first arguments 1 and
        // 2 with the same theme index and final value. Keep that pair matched when editing either
        // one.
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
        // g[3], later mapped to FirstRowSubheading, calls SetThemeColor with first argument 0
        // twice: first through the overload without a string, then through the string overload on
        // the accent index. Both calls run in this order.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.3999755851924192);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.3999755851924192);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.3999755851924192);
        // g[4], mapped to FirstColumnSubheading, makes a single string-overload call and sets no
        // pattern or font.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.5999938962981048);
        // g[5] and g[6] (SecondSubtotalRow and FirstSubtotalRow) are both bold with solid fills.
        // g[5] uses theme index 0 with a negative final value, while g[6] uses the accent index
        // with 0.3999755851924192.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        e.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.3999755851924192);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.3999755851924192);
        // g[7], mapped to FirstHeaderCell, only sets bold text and a theme-0 font color.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        // g[8], mapped to FirstColumnStripe, sets only first arguments 3 and 4 through the string
        // overload. From here to the end of the method, every accent call uses the negative final
        // value -0.249977111117893, except the last call in g[12].
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        e.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // This is the only call in the file that reads key -301365089 instead of -301361009. The
        // block is g[10], the GrandTotalRow style.
        e.SetThemeColor(5, StringTable.GetString(-301365089), ColorType.Theme, 4, -0.249977111117893);
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, -0.249977111117893);
        e.SetThemeColor(2, ColorType.Theme, 4, -0.249977111117893);
        e.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, -0.249977111117893);
        // This is the thirteenth and last block, g[12]. Once it is stored, i is 13, which matches
        // the array length, and this style becomes the WholeTable element.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(7, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.7999816888943144);
        // The name comes from the string table under a key that differs in each builder. The
        // collection's TableStyles is passed in, and this member access on c throws
        // NullReferenceException if c is null.
        TableStyle key = new TableStyle(
            c.TableStyles, StringTable.GetString(-301185407));
        // Elements are assigned in reverse creation order: WholeTable takes g[12], the last style
        // built, and PageFieldValues takes g[0], the first. Inserting or removing a block above
        // shifts every later index, so this list must be renumbered to match. Every call passes 1
        // as the middle argument.
        key.SetElementStyle(TableStyleElementType.WholeTable, 1, g[12]);
        key.SetElementStyle(TableStyleElementType.HeaderRow, 1, g[11]);
        key.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, g[10]);
        key.SetElementStyle(TableStyleElementType.FirstRowStripe, 1, g[9]);
        key.SetElementStyle(TableStyleElementType.FirstColumnStripe, 1, g[8]);
        key.SetElementStyle(TableStyleElementType.FirstHeaderCell, 1, g[7]);
        key.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, g[6]);
        key.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, g[5]);
        key.SetElementStyle(TableStyleElementType.FirstColumnSubheading, 1, g[4]);
        key.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, g[3]);
        key.SetElementStyle(TableStyleElementType.SecondRowSubheading, 1, g[2]);
        key.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, g[1]);
        key.SetElementStyle(TableStyleElementType.PageFieldValues, 1, g[0]);
        return key;
    }

    /// <summary>
    /// Builds a thirteen-element style whose colored parts use theme index 8. Apart from that index
    /// and the name key, its calls and element mapping match BuildAccent6TableStyle line for line,
    /// so a change meant for both builders must be made in both.
    /// </summary>
    internal static TableStyle BuildAccent5TableStyle(WorksheetCollection c)
    {
        Style e = null;
        Style[] g = new Style[13];
        int i = 0;
        e = new Style(c);
        g[i++] = e;
        // g[0] and g[1] use theme index 1 with a zero final value rather than the accent index.
        // They differ from each other only in the element they are assigned to.
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        // Blocks 2 to 5 alternate bold theme-1 fonts with final values 0.0 and 0.499984740745262.
        // They map in order to ThirdRowSubheading, SecondRowSubheading, FirstRowSubheading and
        // SecondSubtotalRow.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        // g[6], the FirstSubtotalRow style, again uses first argument 0 in both overloads: a
        // theme-1 font call followed by a string-overload call on index 8.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        // g[7] (FirstSubtotalColumn) through g[9] (FirstRowStripe) all fill solidly from index 8.
        // Their string-overload calls use a final value one step darker than the fill:
        // 0.3999755851924192 against 0.5999938962981048, or 0.5999938962981048 against
        // 0.7999816888943144.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 8, 0.5999938962981048);
        e.SetThemeColor(2, ColorType.Theme, 8, 0.5999938962981048);
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.3999755851924192);
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        // g[10] and g[11] (GrandTotalRow and HeaderRow) come from identical calls, including three
        // SetBorderStyle calls that share one string-table key. They are still separate Style
        // objects, so one can be edited without affecting the other.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(2, ColorType.Theme, 1, 0.0);
        e.SetBorderStyle(3, StringTable.GetString(-301365065));
        e.SetBorderStyle(4, StringTable.GetString(-301365065));
        e.SetBorderStyle(8, StringTable.GetString(-301365065));
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(2, ColorType.Theme, 1, 0.0);
        e.SetBorderStyle(3, StringTable.GetString(-301365065));
        e.SetBorderStyle(4, StringTable.GetString(-301365065));
        e.SetBorderStyle(8, StringTable.GetString(-301365065));
        // g[12], the WholeTable style, is the only block in this method that calls SetThemeColor
        // with first argument 8. Its fill and string-overload values match g[8] and g[9].
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        e.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.5999938962981048);
        // The name key is distinct from the other builders' keys. Here the result is held in key,
        // and c is dereferenced at this point.
        TableStyle key = new TableStyle(
            c.TableStyles, StringTable.GetString(-301185201));
        key.SetElementStyle(TableStyleElementType.WholeTable, 1, g[12]);
        key.SetElementStyle(TableStyleElementType.HeaderRow, 1, g[11]);
        key.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, g[10]);
        key.SetElementStyle(TableStyleElementType.FirstRowStripe, 1, g[9]);
        key.SetElementStyle(TableStyleElementType.FirstColumnStripe, 1, g[8]);
        // g[7] goes to FirstSubtotalColumn instead of FirstHeaderCell. g[4], g[3] and g[2] go to
        // the first, second and third row subheadings, whereas the Accent1 builder sends them to
        // FirstColumnSubheading, FirstRowSubheading and SecondRowSubheading.
        key.SetElementStyle(TableStyleElementType.FirstSubtotalColumn, 1, g[7]);
        key.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, g[6]);
        key.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, g[5]);
        key.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, g[4]);
        key.SetElementStyle(TableStyleElementType.SecondRowSubheading, 1, g[3]);
        key.SetElementStyle(TableStyleElementType.ThirdRowSubheading, 1, g[2]);
        key.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, g[1]);
        key.SetElementStyle(TableStyleElementType.PageFieldValues, 1, g[0]);
        return key;
    }

    /// <summary>
    /// Builds a thirteen-element style with the same sequence of calls as BuildAccent5TableStyle,
    /// using theme index 9 in place of 8 and its own name key. The array size, the block count and
    /// the reverse element mapping are identical.
    /// </summary>
    internal static TableStyle BuildAccent6TableStyle(WorksheetCollection c)
    {
        Style e = null;
        Style[] g = new Style[13];
        int i = 0;
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        // Blocks 2 to 5 keep theme index 1 exactly as in the Accent5 builder. Only blocks that
        // name an accent index change to 9.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        // g[6] pairs a theme-1 font call with a string-overload call on index 9, both with first
        // argument 0.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 9, 0.5999938962981048);
        e.SetThemeColor(2, ColorType.Theme, 9, 0.5999938962981048);
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.3999755851924192);
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);
        e.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        // g[10] and g[11] repeat the Accent5 border and fill calls unchanged, because they use
        // theme indices 0 and 1 instead of the accent index.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(2, ColorType.Theme, 1, 0.0);
        e.SetBorderStyle(3, StringTable.GetString(-301365065));
        e.SetBorderStyle(4, StringTable.GetString(-301365065));
        e.SetBorderStyle(8, StringTable.GetString(-301365065));
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 1, 0.0);
        e.SetThemeColor(2, ColorType.Theme, 1, 0.0);
        e.SetBorderStyle(3, StringTable.GetString(-301365065));
        e.SetBorderStyle(4, StringTable.GetString(-301365065));
        e.SetBorderStyle(8, StringTable.GetString(-301365065));
        // g[12] is stored last, so after this block i equals the array length of 13 and the block
        // becomes WholeTable below.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);
        e.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        e.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        e.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.5999938962981048);
        TableStyle key = new TableStyle(
            c.TableStyles, StringTable.GetString(-301185866));
        // Same reverse mapping as the Accent5 builder: changing the block order above without
        // updating these indices would attach styles to the wrong elements.
        key.SetElementStyle(TableStyleElementType.WholeTable, 1, g[12]);
        key.SetElementStyle(TableStyleElementType.HeaderRow, 1, g[11]);
        key.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, g[10]);
        key.SetElementStyle(TableStyleElementType.FirstRowStripe, 1, g[9]);
        key.SetElementStyle(TableStyleElementType.FirstColumnStripe, 1, g[8]);
        key.SetElementStyle(TableStyleElementType.FirstSubtotalColumn, 1, g[7]);
        key.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, g[6]);
        key.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, g[5]);
        key.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, g[4]);
        key.SetElementStyle(TableStyleElementType.SecondRowSubheading, 1, g[3]);
        key.SetElementStyle(TableStyleElementType.ThirdRowSubheading, 1, g[2]);
        key.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, g[1]);
        key.SetElementStyle(TableStyleElementType.PageFieldValues, 1, g[0]);
        return key;
    }

    /// <summary>
    /// Builds a ten-element style in which fonts use theme index 1 and fills use theme index 0.
    /// Every block is bold except g[4], g[5] and g[9], which are the two stripe styles and
    /// WholeTable.
    /// </summary>
    internal static TableStyle BuildNeutralPivotTableStyle(WorksheetCollection c)
    {
        Style e = null;
        // Ten slots for ten blocks, so g[9] is the last style built and the one given to
        // WholeTable.
        Style[] g = new Style[10];
        int i = 0;
        // g[0] (PageFieldLabels) and g[6] (FirstColumn) come from identical calls: a bold theme-1
        // font at 0.499984740745262 plus a theme-0 fill at -0.249977111117893.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 0, -0.249977111117893);
        e.SetThemeColor(2, ColorType.Theme, 0, -0.249977111117893);
        // g[1], g[2] and g[3] are identical bold theme-1 fonts with a zero final value. They serve
        // FirstRowSubheading, SecondSubtotalRow and FirstSubtotalRow.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // g[4] and g[5] only set a fill, with no font call, and they serve the column and row
        // stripes respectively.
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 0, -0.249977111117893);
        e.SetThemeColor(2, ColorType.Theme, 0, -0.249977111117893);
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 0, -0.249977111117893);
        e.SetThemeColor(2, ColorType.Theme, 0, -0.249977111117893);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 0, -0.249977111117893);
        e.SetThemeColor(2, ColorType.Theme, 0, -0.249977111117893);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        // g[8], the HeaderRow style, uses first argument 0 in both overloads, the second through
        // the string key on theme index 0.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0.0);
        // g[9], the WholeTable style, is the only block here that calls SetThemeColor with first
        // argument 8. Its fill uses -0.1499984740745262, not the -0.249977111117893 of the other
        // fills.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.499984740745262);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        e.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);
        e.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0.0);
        // The result is held in day, and the name key is specific to this builder.
        TableStyle day = new TableStyle(
            c.TableStyles, StringTable.GetString(-301185891));
        // Only these ten element types receive a style here. PageFieldValues, FirstRowStripe and
        // FirstColumnStripe, which the thirteen-element builders set, are not assigned.
        day.SetElementStyle(TableStyleElementType.WholeTable, 1, g[9]);
        day.SetElementStyle(TableStyleElementType.HeaderRow, 1, g[8]);
        day.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, g[7]);
        day.SetElementStyle(TableStyleElementType.FirstColumn, 1, g[6]);
        day.SetElementStyle(TableStyleElementType.SecondRowStripe, 1, g[5]);
        day.SetElementStyle(TableStyleElementType.SecondColumnStripe, 1, g[4]);
        day.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, g[3]);
        day.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, g[2]);
        day.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, g[1]);
        day.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, g[0]);
        return day;
    }

    /// <summary>
    /// Builds a ten-element style with the same block shape and element mapping as
    /// BuildNeutralPivotTableStyle, but its colored parts use theme index 4. Fills take positive
    /// final values and accent fonts take -0.249977111117893, while g[1] to g[3] keep bold theme-1
    /// fonts.
    /// </summary>
    internal static TableStyle BuildAccent1BoldTableStyle(WorksheetCollection c)
    {
        Style e = null;
        Style[] g = new Style[10];
        int i = 0;
        // g[0] and g[6] are again identical: a bold accent font plus a fill at 0.5999938962981048.
        // They go to PageFieldLabels and FirstColumn.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.5999938962981048);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // g[4] and g[5] are fill-only stripe styles at 0.5999938962981048, the same fill value
        // g[0] and g[6] use.
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.5999938962981048);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.5999938962981048);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.5999938962981048);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.5999938962981048);
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        // g[8], the HeaderRow style, combines the accent font with a string-overload call on theme
        // index 0.
        e = new Style(c);
        g[i++] = e;
        e.Font.IsBold = true;
        e.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        e.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 0, 0.0);
        // g[9], the WholeTable style, uses the lightest fill in this method, 0.7999816888943144,
        // and the method's only SetThemeColor call with first argument 8.
        e = new Style(c);
        g[i++] = e;
        e.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        e.Pattern = BackgroundType.Solid;
        e.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);
        e.SetThemeColor(8, StringTable.GetString(-301361009), ColorType.Theme, 0, 0.0);
        TableStyle day = new TableStyle(
            c.TableStyles, StringTable.GetString(-301185916));
        // Reverse mapping as in the other ten-element builder: g[9] is WholeTable and g[0] is
        // PageFieldLabels, and any added block must come with a matching change to the array size
        // and these indices.
        day.SetElementStyle(TableStyleElementType.WholeTable, 1, g[9]);
        day.SetElementStyle(TableStyleElementType.HeaderRow, 1, g[8]);
        day.SetElementStyle(TableStyleElementType.GrandTotalRow, 1, g[7]);
        day.SetElementStyle(TableStyleElementType.FirstColumn, 1, g[6]);
        day.SetElementStyle(TableStyleElementType.SecondRowStripe, 1, g[5]);
        day.SetElementStyle(TableStyleElementType.SecondColumnStripe, 1, g[4]);
        day.SetElementStyle(TableStyleElementType.FirstSubtotalRow, 1, g[3]);
        day.SetElementStyle(TableStyleElementType.SecondSubtotalRow, 1, g[2]);
        day.SetElementStyle(TableStyleElementType.FirstRowSubheading, 1, g[1]);
        day.SetElementStyle(TableStyleElementType.PageFieldLabels, 1, g[0]);
        return day;
    }
}

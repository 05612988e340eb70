/*
 * Builds predefined table styles on demand, each as a fresh TableStyle whose named elements get
 * Style objects made for the given worksheet collection. Every method follows the same recipe: it
 * makes a fixed-size Style array, fills it block by block through a post-incremented counter, then
 * hands the entries to SetTableStyleElement in reverse order, so the last block built styles the
 * whole table and the first styles a stripe. The six accent methods share one layout and differ
 * only in the theme index they pass and the string-table key for the style name. The last two
 * methods use a nine-entry layout that adds second row and column stripes.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory
{
    /// <summary>
    /// Uses theme index 1 for every colour in the style except the two stripe blocks, which use
    /// theme index 0 with a negative tint. Each call builds new Style objects for the collection it
    /// is given, so two calls never share a Style instance.
    /// </summary>
    internal static TableStyle TableStyleGray(WorksheetCollection collection)
    {
        Style local = null;
        // The length must equal the number of blocks below: a further block would throw
        // IndexOutOfRangeException on the eighth i++, and a removed one would leave styles[6] null
        // when it is handed to WholeTable.
        Style[] styles = new Style[7];
        // The counter is post-incremented, so the first block lands at index 0 and the seventh at
        // index 6.
        int i = 0;

        // Index 0, later given to FirstColumnStripe. Pattern is set to Solid before the two colour
        // calls on slots 1 and 2, which both get the same theme and tint.
        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        local.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

        // Index 1, later given to FirstRowStripe; it is built exactly like index 0, so row and
        // column stripes look the same.
        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        local.SetThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

        // Index 2, later given to LastColumn: bold text, with slot 0 set to theme 1 at tint 0.0.
        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);

        // Index 3, later given to FirstColumn; it matches index 2, so both edge columns get the
        // same look.
        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);

        // Index 4, later given to TotalRow. It adds one string-keyed colour call on slot 5 to the
        // bold setup of the column blocks.
        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        // Index 5, later given to HeaderRow. It differs from the total-row block only in the slot
        // of its string-keyed call, 0 instead of 5.
        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        // Index 6, later given to WholeTable. It is the only block here without bold, and it makes
        // both string-keyed calls, on slots 5 and 0.
        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        // The style name comes from a string-table key that is different in every method in this
        // class, so each factory gives its table style its own name.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954381));
        // Elements are assigned from the highest index down. For example styles[6], the seventh
        // block built, goes to WholeTable, and styles[0], the first, goes to FirstColumnStripe;
        // reordering the blocks above changes which element gets which look.
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Same seven-block layout as the gray style, but every colour call uses theme index 4. Stripe
    /// blocks take a positive tint and the bold blocks a negative one.
    /// </summary>
    internal static TableStyle TableStyleAccent1(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[7];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        // Both stripe blocks pass the tint 0.7999816888943144 to slots 1 and 2, and the other
        // accent methods repeat this value with their own theme index.
        local.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 4, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 4, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        // The bold blocks and the whole-table block all give slot 0 the tint -0.249977111117893,
        // while every string-keyed call in this method uses tint 0.0.
        local.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        // Index 4 (TotalRow) adds a slot 5 string-keyed call on the same theme index 4 used by the
        // rest of the method.
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        // Index 6 (WholeTable) is the only block without bold, and it carries both string-keyed
        // calls.
        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 4, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        // Same element mapping as the gray style; only the name key differs.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954396));
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Structurally identical to TableStyleAccent1 apart from theme index 5 and its own name key. A
    /// change to the shared layout has to be repeated in each accent method.
    /// </summary>
    internal static TableStyle TableStyleAccent2(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[7];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        // The stripe blocks use the same positive tint as the other accent methods, applied to
        // theme index 5.
        local.SetThemeColor(1, ColorType.Theme, 5, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 5, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 5, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 5, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        // The string-key argument is the same key used by every string-keyed call in the
        // seven-block methods; only theme index 5 changes.
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 5, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 5, 0.0);

        // The name key here tells this style apart from the other accent variants.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954419));
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Identical to the other accent methods except that it passes theme index 6 and its own name
    /// key.
    /// </summary>
    internal static TableStyle TableStyleAccent3(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[7];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        // Stripe fill blocks at indices 0 and 1, mapped later to FirstColumnStripe and
        // FirstRowStripe.
        local.SetThemeColor(1, ColorType.Theme, 6, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 6, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 6, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 6, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        // Index 6, without bold, becomes WholeTable; its slot 0 call uses the negative tint, while
        // its string-keyed calls use 0.0.
        local.SetThemeColor(0, ColorType.Theme, 6, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 6, 0.0);

        // The resulting style is returned without further changes.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954314));
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Identical to the other accent methods except that it passes theme index 7 and its own name
    /// key.
    /// </summary>
    internal static TableStyle TableStyleAccent4(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[7];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        // Slots 1 and 2 get identical theme and tint, matching the pattern of every stripe block
        // in the seven-block methods.
        local.SetThemeColor(1, ColorType.Theme, 7, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 7, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 7, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 7, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        // Index 4 becomes TotalRow, with the extra slot 5 call that sets it apart from the plain
        // bold column blocks.
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 7, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 7, 0.0);

        // The elements receive the same indices as in the other seven-block methods.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954337));
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Identical to the other accent methods except that it passes theme index 8 and its own name
    /// key.
    /// </summary>
    internal static TableStyle TableStyleAccent5(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[7];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        // Stripe blocks use theme index 8 at the shared positive tint.
        local.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 8, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 8, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 8, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 8, 0.0);

        // Built from the seven styles above in reverse order.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954368));
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Identical to the other accent methods except that it passes theme index 9 and its own name
    /// key.
    /// </summary>
    internal static TableStyle TableStyleAccent6(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[7];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        // Stripe blocks use theme index 9 at the shared positive tint.
        local.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 9, 0.7999816888943144);
        local.SetThemeColor(2, ColorType.Theme, 9, 0.7999816888943144);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 9, -0.249977111117893);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 9, 0.0);

        // After this call, styles[6] styles the whole table and styles[0] the first column stripe,
        // as in the other accent methods.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954519));
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[0]);
        return table;
    }

    /// <summary>
    /// Uses a nine-block layout that adds second row and column stripes. Stripes here come only
    /// from string-keyed calls, and solid fill appears only on the header block; every call uses
    /// theme index 1 except the header text colour.
    /// </summary>
    internal static TableStyle TableStyleBlackAndWhite(WorksheetCollection collection)
    {
        Style local = null;
        // Nine entries, one per element assigned below, so the blocks and the SetTableStyleElement
        // calls must stay in step.
        Style[] styles = new Style[9];
        int i = 0;

        // Indices 0 and 1 are identical slot 3 string-keyed calls, later given to
        // SecondColumnStripe and FirstColumnStripe respectively.
        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        // Indices 2 and 3 use slot 5 instead of slot 3 and are later given to SecondRowStripe and
        // FirstRowStripe.
        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        // Indices 4 and 5 are bold with slot 0 on theme 1, later given to LastColumn and
        // FirstColumn.
        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // Index 6 (TotalRow) is the only block in this method that uses string key -301365089
        // instead of the key shared by the other string-keyed calls.
        local.SetThemeColor(5, StringTable.GetString(-301365089), ColorType.Theme, 1, 0.0);

        // Index 7 (HeaderRow) sets slot 0 to theme 0 and fills slots 1 and 2 with theme 1, the
        // reverse of the theme pairing on the other bold blocks.
        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 1, 0.0);
        local.SetThemeColor(2, ColorType.Theme, 1, 0.0);

        // Index 8 (WholeTable) makes string-keyed calls on slots 3, 4, 5 and 0, a superset of the
        // slots used by the stripe blocks.
        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        local.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        local.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 1, 0.0);

        // The local is named style here, but it plays the same role as table in the other methods.
        TableStyle style = new TableStyle(collection.TableStyles, StringTable.GetString(-301954542));
        // Reverse mapping over nine entries: styles[8] goes to WholeTable and styles[0] to
        // SecondColumnStripe, with the two second-stripe elements set only in the nine-block
        // methods.
        style.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[8]);
        style.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[7]);
        style.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[6]);
        style.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[5]);
        style.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[4]);
        style.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[3]);
        style.SetTableStyleElement(TableStyleElementType.SecondRowStripe, 1, styles[2]);
        style.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[1]);
        style.SetTableStyleElement(TableStyleElementType.SecondColumnStripe, 1, styles[0]);
        return style;
    }

    /// <summary>
    /// Follows the TableStyleBlackAndWhite layout block for block, but the string-keyed calls and
    /// the header fill use theme index 4. The bold font colours keep the same theme indices as that
    /// method.
    /// </summary>
    internal static TableStyle TableStyleAccent1Variant(WorksheetCollection collection)
    {
        Style local = null;
        Style[] styles = new Style[9];
        int i = 0;

        local = new Style(collection);
        styles[i++] = local;
        // Indices 0 and 1, later given to SecondColumnStripe and FirstColumnStripe, repeat the
        // slot 3 string-keyed call with theme index 4.
        local.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        // Indices 2 and 3, later given to SecondRowStripe and FirstRowStripe, use slot 5 on theme
        // index 4.
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        // The bold column blocks keep theme index 1 for slot 0, like the black-and-white style,
        // rather than switching to 4.
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        // TotalRow again uses the separate key -301365089, now on theme index 4.
        local.SetThemeColor(5, StringTable.GetString(-301365089), ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        local.Font.IsBold = true;
        // HeaderRow sets slot 0 to theme 0 over a solid fill of theme index 4 in slots 1 and 2.
        local.SetThemeColor(0, ColorType.Theme, 0, 0.0);
        local.Pattern = BackgroundType.Solid;
        local.SetThemeColor(1, ColorType.Theme, 4, 0.0);
        local.SetThemeColor(2, ColorType.Theme, 4, 0.0);

        local = new Style(collection);
        styles[i++] = local;
        // WholeTable keeps slot 0 on theme 1 while its four string-keyed calls move to theme index
        // 4.
        local.SetThemeColor(0, ColorType.Theme, 1, 0.0);
        local.SetThemeColor(3, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
        local.SetThemeColor(4, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
        local.SetThemeColor(5, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);
        local.SetThemeColor(0, StringTable.GetString(-301361009), ColorType.Theme, 4, 0.0);

        // The name key is distinct from the one used by TableStyleAccent1, so the two styles get
        // different names.
        TableStyle table = new TableStyle(collection.TableStyles, StringTable.GetString(-301954437));
        // Same nine-way reverse mapping as TableStyleBlackAndWhite, so the indices must stay
        // aligned with the blocks above.
        table.SetTableStyleElement(TableStyleElementType.WholeTable, 1, styles[8]);
        table.SetTableStyleElement(TableStyleElementType.HeaderRow, 1, styles[7]);
        table.SetTableStyleElement(TableStyleElementType.TotalRow, 1, styles[6]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumn, 1, styles[5]);
        table.SetTableStyleElement(TableStyleElementType.LastColumn, 1, styles[4]);
        table.SetTableStyleElement(TableStyleElementType.FirstRowStripe, 1, styles[3]);
        table.SetTableStyleElement(TableStyleElementType.SecondRowStripe, 1, styles[2]);
        table.SetTableStyleElement(TableStyleElementType.FirstColumnStripe, 1, styles[1]);
        table.SetTableStyleElement(TableStyleElementType.SecondColumnStripe, 1, styles[0]);
        return table;
    }
}

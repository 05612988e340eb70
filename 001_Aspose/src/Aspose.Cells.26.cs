/// <summary>
/// Builds predefined table styles in code, one static method per style, each taking the
/// WorksheetCollection that is passed to every Style it creates and whose TableStyles collection is
/// passed to the resulting TableStyle. Every method follows the same path: it fills a fixed-size
/// Style array in creation order through a post-incremented index, configures each Style with chyq
/// calls (and sometimes Pattern or Font.IsBold) right after storing it, then creates a TableStyle
/// named by a StringTable.xjd key and hands array slots to element types with cigk, walking from
/// the last slot back to slot 0. CreateThemeTableStyle5 through CreateThemeTableStyle9 match line
/// for line except for the name key and the theme index used in most chyq calls (5, 6, 7, 8 or 9).
/// CreateEmphasizedTableStyle uses eleven slots and a different set of element types. Nothing is
/// kept between calls, so each call returns a new TableStyle built from new Style objects.
/// </summary>
internal sealed class TableStyleFactory2 {
    /// <summary>
    /// Builds the ten-element table style whose theme-dependent chyq calls all use theme index 5,
    /// and returns it without doing anything else with it.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateThemeTableStyle5(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        // The length 10 must equal the number of new Style blocks below: an eleventh index++ would
        // throw IndexOutOfRangeException, and one block fewer would leave styles[9] null when it
        // is passed to cigk for WholeTable.
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[10];
        // Post-incremented after every store, so it runs 0 through 9 and ends at 10; it is never
        // read after the last block, and the cigk calls use literal indexes instead.
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        // The Style is stored before it is configured; because the array holds a reference to the
        // same object, the chyq calls that follow still reach the stored slot.
        styles[index++] = style;
        // Slots 0 to 3 get this single identical call and nothing else, yet each is a separate
        // object, so changing one later does not affect the others; they end up on
        // PageFieldLabels, SecondSubtotalRow, FirstSubtotalRow and FirstSubtotalColumn.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        // Slot 4, later given to FirstColumnStripe, is one of only two slots without the chyq(0,
        // Theme, 5, -0.249977111117893) call that every other slot in this method receives.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // In every style of this class that sets Pattern to Solid, the assignment comes before the
        // chyq calls whose first argument is 1 and 2.
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        // Slot 5 goes to FirstRowStripe; it repeats slot 4's configuration and then adds two keyed
        // calls.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        // Theme index 1 and 0.499984740745262 here do not follow the method's theme, so they stay
        // the same in all five CreateThemeTableStyle methods.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // Slot 6 goes to FirstColumn and is configured exactly like slots 0 to 3.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        // Slot 7, for GrandTotalRow, adds one keyed call (first argument 5) with 0d; slot 8 adds
        // the same call with first argument 0 instead.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        // Every keyed chyq call in this file passes the same StringTable.xjd key, -301361009.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        // Slot 9 is the last one created and goes to WholeTable; it carries the most calls in this
        // method: the base call plus five keyed calls with first arguments 3, 4, 5, 0 and 8.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        // The name key differs for each method (-301186799 here), so each of the five theme
        // variants gets its own name, while the configuration is otherwise the same apart from the
        // theme index.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186799));
        // Slots are assigned in reverse creation order: index ended at 10, so styles[9] is the
        // last Style built, and styles[0] the first; reordering the creation blocks above silently
        // moves configurations onto other element types.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[6]);
        // FirstRowStripe takes slot 5 and FirstColumnStripe slot 4, so the row stripe is the
        // variant with the extra keyed theme-1 calls.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
        // Only these ten element types are given a style by this method, each with the same second
        // argument 1.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Same construction as CreateThemeTableStyle5 with theme index 6 in its theme-dependent calls
    /// and name key -301186695.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateThemeTableStyle6(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        // Ten slots again, matching the ten creation blocks; the slot-to-element mapping below is
        // identical to the theme 5 method.
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[10];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // Only the third argument changes from the theme 5 method; the first argument and
        // -0.249977111117893 are unchanged.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        // Slot 4, the column stripe, uses 0.7999816888943144 with theme 6 for both calls with
        // first arguments 1 and 2.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        // As in every CreateThemeTableStyle method, these two keyed calls keep theme index 1
        // instead of switching to 6.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        // WholeTable slot for theme 6: the five keyed calls all pass 0d, unlike the stripe slots
        // that pass nonzero values.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        // Name key -301186695 is the only other difference from the theme 5 method.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186695));
        // A null or missing slot here would reach cigk directly; there is no check before the
        // calls.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Same construction as the previous theme methods with theme index 7 and name key -301186719.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateThemeTableStyle7(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[10];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // Counted across the method, seven of the ten slots (0 to 3 and 6 to 9) receive chyq(0,
        // Theme, 7, -0.249977111117893); only the stripe slots 4 and 5 skip it.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        // Row stripe slot: two unkeyed calls with theme 7 followed by two keyed calls with theme
        // 1.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        // GrandTotalRow slot: base call plus one keyed call with first argument 5 and theme 7 at
        // 0d.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        // Name key for the theme 7 variant.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186719));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
        // PageFieldLabels receives styles[0], the first Style created in this method.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Same construction with theme index 8 and name key -301186743.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateThemeTableStyle8(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[10];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // To derive another variant from this one, each of the 19 chyq calls that pass 8 must
        // change; the two calls that pass theme 1 must not.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        // Column stripe slot for theme 8; it is the only slot in the method whose configuration
        // has nothing but Pattern and the two calls with first arguments 1 and 2.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        // HeaderRow slot: base call plus one keyed call with first argument 0, mirroring the
        // GrandTotalRow slot just above, which uses 5.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0d);
        // Name key for the theme 8 variant.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186743));
        // Second argument 1 is the same literal in every cigk call of this class.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Same construction with theme index 9 and name key -301185359.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateThemeTableStyle9(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[10];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // Theme index 9 is the highest used by the CreateThemeTableStyle methods; it appears in 19
        // of the 21 chyq calls here.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        // Row stripe slot for theme 9, with the shared theme 1 keyed calls below.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        // WholeTable slot for theme 9, same five keyed first arguments as in the other theme
        // methods.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0d);
        // Name key for the theme 9 variant.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301185359));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
        // The last cigk call, pairing PageFieldLabels with styles[0].
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Builds an eleven-element table style using theme index 5 throughout for its theme-5 calls,
    /// with bold fonts on several elements and a different set of element types from the
    /// CreateThemeTableStyle methods.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateEmphasizedTableStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        // Eleven slots for eleven creation blocks; index ends at 11, and the cigk calls read
        // styles[10] down to styles[0].
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[11];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // Slots 0 and 1 are configured identically with two keyed calls at 0d and end up on
        // PageFieldValues and PageFieldLabels.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        // Slots 2 to 5 are all bold and alternate the theme index of their single chyq call: slots
        // 2 and 4 use 5, slots 3 and 5 use 1.
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, 0d);
        // Slot 3 goes to FirstRowSubheading, while slot 2 above goes to SecondRowSubheading.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, 0d);
        // Slot 5 goes to FirstSubtotalRow and slot 4 to SecondSubtotalRow.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Slot 6 goes to FirstColumnStripe: Solid pattern with 0.7999816888943144 for the calls
        // with first arguments 1 and 2, then six keyed calls at 0.5999938962981048 with first
        // arguments 3, 4, 5, 0, 8 and 7.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        // Slot 7 goes to FirstRowStripe and repeats slot 6's fill but only two keyed calls, with
        // first arguments 5 and 0.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        // Slot 8 goes to GrandTotalRow; it is the only slot in the file that passes theme index 0,
        // and it does so for the two calls after the Solid pattern.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Pattern is set after the bold and first chyq call but still before the calls with first
        // arguments 1 and 2, the same order kept in the stripe slots.
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        // Slot 9 goes to HeaderRow; it matches slot 8 without the Pattern and the two theme 0
        // calls.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        // Slot 10 goes to WholeTable; unlike slots 8 and 9 it is not bold, and its only keyed call
        // uses first argument 7 with 0.7999816888943144.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        // Name key for the emphasized style, distinct from the five theme variant keys.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186302));
        // Reverse mapping again, from styles[10] down; this method gives no style to FirstColumn
        // or FirstSubtotalColumn but adds FirstRowSubheading, SecondRowSubheading and
        // PageFieldValues.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        // PageFieldValues, which no CreateThemeTableStyle method sets, takes styles[0], the first
        // Style created.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        return tableStyle;
    }
}

/// <summary>
/// Builds five fixed table styles for a workbook. Each style is made from eleven Aspose.Cells.Style
/// objects that are created against the given WorksheetCollection, configured and then bound to
/// table element types on a new TableStyle. Every method follows the same three steps. It fills a
/// local array in creation order through a post-incremented index, applies Pattern, Font.IsBold and
/// chyq calls to each entry, then passes the entries to cigk from styles[10] down to styles[0] and
/// returns the result. The methods share no state and differ only in the theme indices and signed
/// doubles of some chyq calls and in the key passed to StringTable.xjd for the TableStyle
/// constructor.
/// </summary>
internal sealed class TableStyleFactory2 {
    /// <summary>
    /// Gray variant: fills and string-keyed calls use theme index 0, except in styles[5]. There the
    /// two string-keyed chyq calls use theme index 1 with 0.499984740745262, where the other
    /// methods use their own index with 0d. Each call builds new Style and TableStyle objects, and
    /// nothing is cached.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateGrayTableStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        // Exactly eleven slots, one per cigk call at the end. A twelfth new Style stored through
        // index++ would throw IndexOutOfRangeException, and one block fewer would leave styles[10]
        // null when it is passed to cigk.
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[11];
        // Post-incremented after each store, so the n-th Style created lands in styles[n-1]. After
        // the eleventh store index is 11 and is not read again.
        int index = 0;
        // styles[0]. Each Style is stored in the array before it is configured. Because Style is a
        // reference type, the later Pattern and chyq settings still reach the stored element.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // The four-argument chyq overload takes an int, ColorType.Theme, a theme index and a
        // signed double. Here ints 1 and 2 both get theme 0 with -0.1499984740745262.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // The five-argument overload inserts a string from StringTable.xjd before the ColorType.
        // Every string-keyed call in this class uses the same key, -301361009, so only the leading
        // int, the theme index and the double vary between them.
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        // styles[1] repeats styles[0] call for call but is a separate object. It is bound to
        // PageFieldLabels while styles[0] goes to PageFieldValues, so an edit to one does not
        // carry over to the other.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        // styles[2]: bold plus one chyq with int 0, theme 1 and 0d. styles[4] below is built the
        // same way and feeds SecondSubtotalRow, while this one feeds SecondRowSubheading.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // styles[3], bound to FirstRowSubheading, is styles[2] plus one string-keyed call. Both
        // chyq calls lead with int 0 but go to different overloads (four and five arguments), and
        // they run in this order.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // styles[5], bound to FirstSubtotalRow. In this method its string-keyed calls for ints 5
        // and 0 take theme 1 with 0.499984740745262. The other four methods use their own theme
        // index (4, 5, 6 or 7) with 0d here.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // styles[6] to styles[8] are the same in all five methods. They all have a solid pattern
        // with theme 0 and -0.1499984740745262 for ints 1 and 2, and only styles[7] adds more
        // calls.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // styles[7], bound to FirstColumnStripe, is the only one of the eleven whose string-keyed
        // calls use ints 3 and 4 rather than 0 or 5. Both use theme 0 with -0.249977111117893.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        // styles[8] goes to FirstRowStripe and is built exactly like styles[6], which goes to
        // FirstSubtotalColumn.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // styles[9] (GrandTotalRow) and styles[10] (HeaderRow) share bold, the theme 1 / 0d call
        // and the solid fill with theme 0 and -0.1499984740745262. They differ in one call: the
        // string-keyed call uses int 5 here and int 0 in styles[10], both with theme 0 and
        // -0.3499862666707358 in this method.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        // The new TableStyle receives worksheets.TableStyles and the string from
        // StringTable.xjd(-301186967). Each method passes a different key here (-301186967,
        // -301186991, -301186631, -301186655, -301186679), and that key is the only per-method
        // input to the constructor.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186967));
        // cigk is called once per element type, always with int 1, walking the array from the last
        // index down. The Style created last, styles[10], goes to HeaderRow, and the first,
        // styles[0], goes to PageFieldValues. Reordering the creation blocks above therefore
        // reassigns elements even if this list stays untouched.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        // Returned after all eleven element types have been passed to cigk; no other TableStyle
        // member is set in this method.
        return tableStyle;
    }
    /// <summary>
    /// Blue variant: same structure as the Gray one. styles[0], [1], [3], [5], [9] and [10] use
    /// theme index 4, with 0.7999816888943144 for ints 1 and 2 and 0.3999755851924192 for
    /// string-keyed calls. The exception is styles[5], which uses 4 with 0d.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateBlueTableStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[11];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // Compared with Gray, ints 1 and 2 get theme 4 and +0.7999816888943144 instead of theme 0
        // and -0.1499984740745262, so both the index and the sign of the double change.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        // The theme 1 / 0d call recurs unchanged in every bold style of every method (styles[2],
        // [3], [4], [5], [9], [10]), whatever the method's own index.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // styles[5] here passes the method's index 4 with exactly 0d for ints 5 and 0, where Gray
        // passes index 1 with 0.499984740745262.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0d);
        // styles[6] to [8] keep theme index 0 and the Gray doubles in this method too. Changing
        // the method's index leaves these three untouched.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        // styles[9] and styles[10] use the same two doubles as styles[0]: 0.7999816888943144 for
        // ints 1 and 2 and 0.3999755851924192 for the string-keyed call.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        // Key -301186991 for this method. The cigk sequence that follows is the same as in every
        // other method.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186991));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Orange variant: the Blue method with theme index 5 in place of 4 in every call that used 4.
    /// The doubles, call order and element mapping are unchanged.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateOrangeTableStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[11];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // The index 5 is written out literally in 15 calls across styles[0], [1], [3], [5], [9]
        // and [10]. Changing it means editing each one, or the styles drift apart.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Ints 5 and 0 use theme 5 with 0d, matching Blue's styles[5] apart from the index.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // styles[7] keeps ints 3 and 4 with theme 0 and -0.249977111117893; this block is not
        // switched to index 5.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // styles[9]: bold, the theme 1 / 0d call, a solid fill with theme 5 and
        // 0.7999816888943144, then int 5 with 0.3999755851924192.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        // Key -301186631, distinct from the keys of the other four methods.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186631));
        // Same downward mapping as in Gray: HeaderRow takes styles[10], which is built in the last
        // block above.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Silver variant: theme index 6 in the 15 calls that Blue gives index 4; everything else
    /// matches Blue.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateSilverTableStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[11];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // Ints 1 and 2 take theme 6 with 0.7999816888943144, and the string-keyed call for int 0
        // takes 0.3999755851924192.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // The string-keyed calls for ints 5 and 0 pass theme 6 with 0d, unlike the
        // 0.3999755851924192 used for string-keyed calls in styles[3], [9] and [10].
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // styles[9] gets the string-keyed call with int 5 and styles[10] the one with int 0.
        // Swapping these two blocks would swap what GrandTotalRow and HeaderRow receive.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        // Key -301186655 for this method's TableStyle constructor.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186655));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        // PageFieldValues is bound last and gets styles[0], the first Style created. It is built
        // like styles[1], which goes to PageFieldLabels.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        return tableStyle;
    }
    /// <summary>
    /// Gold variant: theme index 7 in the same 15 calls that Blue gives index 4. styles[6] to [8]
    /// stay at index 0 as in every method.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateGoldTableStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[11];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // Ints 1 and 2 take theme 7 with 0.7999816888943144, and the string-keyed call for int 0
        // takes 0.3999755851924192, as in styles[1].
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Int 5 and int 0 both use theme 7 with 0d, in the same order as in every other method.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        // styles[9], bound to GrandTotalRow: a solid fill with theme 7 and 0.7999816888943144 for
        // ints 1 and 2, plus int 5 with 0.3999755851924192.
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        // Key -301186679. Its StringTable.xjd result is the second constructor argument, next to
        // worksheets.TableStyles.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301186679));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        // The caller receives a new object on each call; this class has no fields and keeps no
        // reference to it.
        return tableStyle;
    }
}

internal sealed partial class TableStyleFactory2 {
    /// <summary>
    /// Builds one pivot table style from twelve new Style objects. Each block below creates a
    /// Style, stores it in the next array slot, then sets bold, pattern and colour values on it.
    /// Once all twelve exist, a TableStyle is created and each element type is given one of them.
    /// Nothing is looked up or cached here, so every call returns new objects. Every colour call
    /// passes ColorType.Theme with theme index 1, 0 or 7.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle BuildAccent4PivotStyle2(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        // The length must equal the number of create-and-store blocks. The post-increment writes
        // slot 0 first and leaves index at 12 after the last block. A thirteenth block would throw
        // IndexOutOfRangeException, and a dropped block would leave styles[11] null when it is
        // passed for WholeTable below.
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[12];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        // The Style is stored before it is configured. Because Style is a class, the array slot
        // and the local refer to the same object, so the settings on the following lines land in
        // styles[0]. Every block in this file uses the same store-then-configure order.
        styles[index++] = style;
        // Each block that sets the pattern to Solid then calls chyq with 1 and with 2, passing
        // identical theme and number arguments. That pairing holds in all four methods, so editing
        // only one call of a pair would break it.
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        // Second style, identical to the first. It ends up at index 1 and goes to PageFieldLabels,
        // while the first goes to PageFieldValues.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        // Index 2, later given to SecondRowSubheading: bold text and the four-argument chyq on 0
        // with theme index 1 and 0d, with no pattern.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Index 3 (FirstRowSubheading) combines the bold slot-0 setting of index 2 with the solid
        // pair of indexes 0 and 1, at the same 0.7999816888943144 value.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Index 5 (FirstSubtotalRow) matches index 3, except that its pair uses
        // 0.5999938962981048, the value the index 6 block also uses.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
        // Index 6 goes to FirstSubtotalColumn. After the bold slot-0 call, it uses the
        // five-argument chyq overload on 3, 4, 5 and 0, with a string from StringTable.xjd as the
        // second argument.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
        // Both overloads are called with 0 on this one Style. The earlier four-argument call
        // passes theme index 1, and this five-argument call passes the string key with theme index
        // 7. Their relative order is the same wherever both appear in this file.
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 7, 0.5999938962981048);
        // Index 7 (FirstColumnStripe) sets only 3 and 4, through the five-argument overload with
        // the -301361009 key and 0.3999755851924192. It has no bold and no pattern.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        // Index 8 (FirstRowStripe) uses the same key and value as index 7, but on 5, 0 and 7. It
        // is the only block in each Accent builder that passes 7 as the first argument.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        // Index 9 (GrandTotalRow) is bold and uses the negative value -0.249977111117893, which
        // only index 10 shares. It mixes both string keys: -301361009 with 5 and -301361020 with
        // 0.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        // Index 10 (HeaderRow) is the only block whose four-argument slot-0 call passes theme
        // index 0 instead of 1. Its solid pair passes theme index 7 with 0d rather than a
        // fraction.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 7, 0d);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        // Index 11, the last block, goes to WholeTable and makes only the slot-0 call, with theme
        // index 1 and 0d.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // The name comes from StringTable.xjd with a key that differs per method, and
        // worksheets.TableStyles is passed to the constructor. The styles are attached afterwards
        // through cigk.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301185129));
        // Element types are assigned in reverse build order: the last Style built (index 11) goes
        // to WholeTable, and the first (index 0) goes to PageFieldValues. Inserting or reordering
        // a block above shifts which style each later element receives. Every cigk call in this
        // file passes 1 as its second argument.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[11]);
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
    /// Repeats the Accent4 construction step for step. The only differences are theme index 8
    /// wherever that method passes 7, and the key passed to StringTable.xjd for the name. The
    /// twelve blocks must stay in the same order, because the mapping at the end picks styles by
    /// position.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle BuildAccent5PivotStyle2(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[12];
        int index = 0;
        // Index 0 (PageFieldValues): a solid pair at theme index 8 and 0.7999816888943144,
        // matching the Accent4 layout.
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
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Index 6 (FirstSubtotalColumn): five-argument calls on 3, 4, 5 and 0, with the -301361020
        // key and theme index 8.
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 8, 0.5999938962981048);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Index 9 (GrandTotalRow): -0.249977111117893 with theme index 8, using key -301361009 on
        // 5 and -301361020 on 0.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        // Index 10 (HeaderRow) passes theme index 0 for slot 0, and theme 8 with 0d for its solid
        // pair.
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 8, 0d);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 8, 0d);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Name key -301185026, which differs from the keys used by the Accent4 and Accent6
        // builders.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301185026));
        // Same reverse mapping as the Accent4 builder: styles[11] goes to WholeTable, down to
        // styles[0] for PageFieldValues.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[11]);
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
    /// Third copy of the twelve-block layout, passing theme index 9 where the Accent4 builder
    /// passes 7 and the Accent5 builder passes 8. The layout is not shared code, so a change made
    /// in one builder does not reach the other two.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle BuildAccent6PivotStyle2(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[12];
        int index = 0;
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Index 6 (FirstSubtotalColumn) with theme index 9 on 3, 4, 5 and 0.
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 9, 0.5999938962981048);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // The GrandTotalRow block again mixes the two string keys, -301361009 on 5 and -301361020
        // on 0.
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 9, 0d);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 9, 0d);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        // Name key -301185051 for this builder's result.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301185051));
        // Reverse mapping again: index 11 goes to WholeTable and index 0 to PageFieldValues.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[11]);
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
    /// Builds a pivot table style from thirteen styles, using only theme indexes 0 and 1. It
    /// follows the Accent builders' store-then-configure pattern but adds ThirdRowSubheading, so
    /// most elements sit one index higher: WholeTable takes styles[12] rather than styles[11]. It
    /// is also the only builder here that calls chys.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle BuildNeutralPivotStyle(Aspose.Cells.WorksheetCollection worksheets) {
        Aspose.Cells.Style style = null;
        // Thirteen slots for thirteen blocks, and index reaches 13 after the last store. The extra
        // slot holds the ThirdRowSubheading style; with a length of 12, the final store would
        // throw.
        Aspose.Cells.Style[] styles = new Aspose.Cells.Style[13];
        int index = 0;
        // Indexes 0 and 1 (PageFieldValues and PageFieldLabels) have no pattern. They use only
        // five-argument calls on 5 and 0, with the -301361009 key, theme index 1 and 0d.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0d);
        // Indexes 2 through 5 are all bold and differ only in the number on slot 0: 0d at indexes
        // 2 and 4, and 0.499984740745262 at indexes 3 and 5. After the reverse mapping,
        // ThirdRowSubheading and FirstRowSubheading get 0d, while SecondRowSubheading and
        // SecondSubtotalRow get 0.499984740745262.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // Index 6 (FirstSubtotalRow) adds a five-argument slot-0 call, with theme index 0 and
        // -0.249977111117893, after the bold theme-1 call. This is the same two-overload order
        // used in the Accent builders.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        // Index 7 (FirstSubtotalColumn) is not bold. Its solid pair uses theme 0 at
        // -0.249977111117893, and its calls on 3, 4 and 5 go further negative, to
        // -0.3499862666707358.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        // Indexes 8 and 9 (FirstColumnStripe and FirstRowStripe) share a solid pair at
        // -0.1499984740745262. The -0.249977111117893 calls go on 3 and 4 for the column stripe
        // and on 5 and 0 for the row stripe, matching the Accent split except that 7 is not used.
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
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        // Indexes 10 and 11 (GrandTotalRow and HeaderRow) are identical, so both elements get the
        // same settings: theme 0 on slot 0, a solid pair at theme 1 with 0d, and chys on 3, 4 and
        // 8 with the -301365065 key.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0d);
        // chys takes only a number and a string key, with no colour arguments. In this file it
        // appears only in these two blocks.
        style.chys(3, StringTable.xjd(-301365065));
        style.chys(4, StringTable.xjd(-301365065));
        style.chys(8, StringTable.xjd(-301365065));
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.chys(3, StringTable.xjd(-301365065));
        style.chys(4, StringTable.xjd(-301365065));
        style.chys(8, StringTable.xjd(-301365065));
        // Index 12 (WholeTable) has the smallest-magnitude negative value in the method:
        // -0.0499893185216834 on its solid pair. It also passes -0.1499984740745262 on 3, 4 and 8
        // with the -301361009 key.
        style = new Aspose.Cells.Style(worksheets);
        styles[index++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0d);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.0499893185216834);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.0499893185216834);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // Name key -301185076 for the neutral style.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(worksheets.TableStyles, StringTable.xjd(-301185076));
        // WholeTable takes styles[12] because the array is one slot longer. The remaining
        // assignments step down one index at a time to PageFieldValues at styles[0].
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, styles[12]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, styles[11]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, styles[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, styles[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, styles[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, 1, styles[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, styles[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, styles[3]);
        // ThirdRowSubheading, which only this builder sets, takes styles[2], the bold style with
        // 0d.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, 1, styles[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, styles[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, styles[0]);
        return tableStyle;
    }
}

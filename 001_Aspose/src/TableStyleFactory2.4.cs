/// <summary>
/// Builds predefined table styles for a worksheet collection, one static method per style, each
/// returning a new TableStyle. Every method follows the same path: it creates a fresh Style for
/// each slot of a fixed-size array, sets bold, pattern and SetColor calls on that slot, then
/// constructs a TableStyle over c.TableStyles whose name comes from a StringTable lookup. It then
/// binds the array slots to table elements in descending order, so the last slot built becomes
/// WholeTable. The first four methods differ only in the theme index passed to the accent-coloured
/// calls (6, 7, 8, 9) and in the name id. The last method uses ten slots, theme index 5 and a
/// different set of elements. No state is shared between methods or calls, and every element
/// receives its own Style object.
/// </summary>
internal sealed class TableStyleFactory2
{
    internal static Aspose.Cells.Tables.TableStyle CreateAccent3TableStyle2(Aspose.Cells.WorksheetCollection c)
    {
        // style is reused as a cursor for every block. Each new Style is stored in the array
        // before its properties are set, and Style is a reference type, so the later setters
        // change the stored object.
        Aspose.Cells.Style style = null;
        // Sized exactly for the twelve blocks below. Adding a block without growing the array
        // throws IndexOutOfRangeException at the thirteenth num++, and removing one leaves a null
        // slot that is later passed to SetElementStyle.
        var list = new Aspose.Cells.Style[12];
        // num is the next free slot. Because of the post-increment, the first block lands in slot
        // 0 and the last in slot 11, and the bindings at the end depend on that index order.
        var num = 0;
        style = new Aspose.Cells.Style(c);
        // Slot 0, bound to PageFieldLabels, is a solid fill whose colour indices 1 and 2 both get
        // theme 6 at -0.249977111117893.
        list[num++] = style;
        // Every solid block in this file sets Pattern before its paired index-1 and index-2 calls
        // and passes the same theme and value to both indices.
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        // Slots 1, 2, 3 and 5 are identical bold blocks with index 0 on theme 0. They stay
        // separate objects, so SecondRowSubheading, FirstRowSubheading, SecondSubtotalRow and
        // FirstHeaderCell can each be changed without touching the others.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slot 4, for FirstSubtotalRow, is the only block here that is neither bold nor patterned;
        // it changes nothing but colour index 0.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slots 6 and 7 carry the same solid fill on theme 6 at 0.3999755851924192 and are used by
        // SecondColumnStripe and SecondRowStripe respectively.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.3999755851924192);
        // Slot 8 repeats slot 0's fill exactly and is bound to FirstColumn.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        // Slot 9 (GrandTotalRow) is the bold theme-0 block plus a string-keyed call at index 5.
        // Its StringTable id is the same one slot 10 passes at index 0.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slot 10 (HeaderRow) combines slot 0's fill at -0.249977111117893 with a string-keyed
        // index-0 colour on theme 0.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, -0.249977111117893);
        style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slot 11 becomes WholeTable. Its index-0 colour is set before the pattern. Its fill
        // passes 0.0 on theme 6, unlike every other fill in this method. Its string-keyed call at
        // index 8 uses a different StringTable id from slots 9 and 10.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 6, 0.7999816888943144);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 6, 0.0);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 6, 0.0);
        style.SetColor(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // The table style is created over c.TableStyles with a name resolved from StringTable. A
        // null c cannot get past the c.TableStyles access.
        var tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301180337));
        // Bindings run from the highest slot down, list[11] to WholeTable through list[0] to
        // PageFieldLabels, and every call passes 1 as the middle argument. Reordering the
        // construction blocks above therefore reassigns styles to different elements without any
        // error.
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, list[11]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, list[10]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, list[9]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, list[8]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, list[7]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, list[6]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell, 1, list[5]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, list[4]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, list[3]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, list[2]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, list[1]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, list[0]);
        // The result goes only to the caller; nothing in this class keeps a reference to it or to
        // the Style objects.
        return tableStyle;
    }

    /// <summary>
    /// Has the same twelve-slot layout and element bindings as CreateAccent3TableStyle2, but every
    /// accent-coloured call uses theme index 7 and the name id differs. The bold font colour stays
    /// on theme 0.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateAccent4TableStyle2(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // Twelve slots again. The count must match both the number of blocks and the highest index
        // read in the binding section.
        var list = new Aspose.Cells.Style[12];
        var num = 0;
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slot 4 sets index 0 to theme 7 at 0.7999816888943144, the same value slot 11 later uses
        // for its own index 0.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slots 6 and 7 are two separate objects with the same theme-7 fill, one for each stripe
        // element.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        // Slot 9 is the bold theme-0 block with an extra string-keyed index-5 colour, bound to
        // GrandTotalRow.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, -0.249977111117893);
        style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // For the WholeTable slot the fill calls pass theme 7 with 0.0, while slots 0 and 8 pass
        // theme 7 with -0.249977111117893. The whole-table fill therefore differs from the
        // PageFieldLabels and FirstColumn fills.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 7, 0.7999816888943144);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 7, 0.0);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 7, 0.0);
        style.SetColor(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Apart from the theme index, name id -301179984 is the only thing that separates this
        // style from the Accent3 one.
        var tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301179984));
        // Bound in the same descending slot order as the Accent3 method, so slot positions must
        // stay aligned across the twin methods if one is edited.
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, list[11]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, list[10]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, list[9]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, list[8]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, list[7]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, list[6]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell, 1, list[5]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, list[4]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, list[3]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, list[2]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, list[1]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, list[0]);
        return tableStyle;
    }

    /// <summary>
    /// Structurally identical to the two methods above, with theme index 8 in every accent-coloured
    /// call. It binds the same twelve elements despite the different suffix in its name.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateAccent5TableStyle3(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // The array length, the twelve num++ blocks and the list[11] binding must agree, as in the
        // sibling methods.
        var list = new Aspose.Cells.Style[12];
        var num = 0;
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        // Slot 4 on theme 8 is the unpatterned, non-bold block later bound to FirstSubtotalRow.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        // For example, slot 6 is bound to SecondColumnStripe and slot 7 to SecondRowStripe, and
        // both pass theme 8 at 0.3999755851924192 to indices 1 and 2.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // The HeaderRow slot shares the StringTable id -301361020 with the GrandTotalRow slot
        // above, but uses it at index 0 instead of index 5.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, -0.249977111117893);
        style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // The WholeTable slot mixes a theme-8 index-0 colour at 0.7999816888943144 with a theme-8
        // fill at 0.0.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 8, 0.7999816888943144);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 8, 0.0);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 8, 0.0);
        style.SetColor(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // The name id -301180007 is this method's only other difference from its siblings.
        var tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301180007));
        // Descending bindings from list[11] to list[0], with the same element order as above.
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, list[11]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, list[10]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, list[9]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, list[8]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, list[7]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, list[6]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell, 1, list[5]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, list[4]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, list[3]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, list[2]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, list[1]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, list[0]);
        return tableStyle;
    }

    /// <summary>
    /// Again the shared twelve-slot layout, this time with theme index 9 for every accent-coloured
    /// call and its own name id.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateAccent6TableStyle3(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // Twelve slots filled in order by num, from 0 to 11.
        var list = new Aspose.Cells.Style[12];
        var num = 0;
        // Slots 0 and 8 both get the theme-9 fill at -0.249977111117893; they are bound to
        // PageFieldLabels and FirstColumn.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        // The GrandTotalRow slot adds a string-keyed index-5 colour on theme 0 to the bold font.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.SetColor(5, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, -0.249977111117893);
        style.SetColor(0, StringTable.GetString(-301361020), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // The WholeTable slot sets index 0 before Pattern, then fills on theme 9 at 0.0, and adds
        // a string-keyed index-8 colour.
        style = new Aspose.Cells.Style(c);
        list[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 9, 0.7999816888943144);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 9, 0.0);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 9, 0.0);
        style.SetColor(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // The name id -301180030 is unique among the methods here.
        var tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301180030));
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, list[11]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, list[10]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, list[9]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, list[8]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, list[7]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, list[6]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstHeaderCell, 1, list[5]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, list[4]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, list[3]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, list[2]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, list[1]);
        // PageFieldLabels takes slot 0, the first block built in this method.
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, list[0]);
        return tableStyle;
    }

    /// <summary>
    /// Builds a ten-slot style on theme index 5 whose elements differ from the four methods above.
    /// It binds PageFieldValues and leaves FirstColumn, FirstHeaderCell and SecondSubtotalRow
    /// unset. Depending on the slot, font colours use theme 0 or theme 1.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateAccent2TableStyle3(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // Ten slots, matching the ten blocks and the array[9]-to-array[0] bindings. One more block
        // would throw IndexOutOfRangeException on the eleventh num++.
        var array = new Aspose.Cells.Style[10];
        var num = 0;
        style = new Aspose.Cells.Style(c);
        // Slot 0 (PageFieldValues) has a theme-0 font colour plus a solid fill and a string-keyed
        // index-7 colour. Its fill and string-keyed calls all pass theme 5 at -0.499984740745262.
        array[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style = new Aspose.Cells.Style(c);
        // Slot 1 (PageFieldLabels) is slot 0 with bold added.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style = new Aspose.Cells.Style(c);
        // Slot 2 (SecondRowSubheading) is bold with a theme-1 font colour and no fill.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style = new Aspose.Cells.Style(c);
        // Slot 3 (FirstRowSubheading) calls index 0 through both overloads, once plain with theme
        // 1 and once string-keyed with theme 5. Its string-keyed index-5 call passes the same
        // theme and value, 0.3999755851924192, as that second index-0 call.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.SetColor(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        // Slot 4 (FirstSubtotalRow) has a bold theme-1 font and a string-keyed index-0 colour at
        // 0.7999816888943144, with no fill.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        // Slot 5 (SecondColumnStripe) sets only the string-keyed indices 3 and 4, with no font or
        // pattern change.
        array[num++] = style;
        style.SetColor(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.SetColor(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        // Slot 6 (SecondRowStripe) is a solid fill at 0.3999755851924192, so the two stripe
        // elements differ: slot 5 never sets a pattern.
        array[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        // Slot 7 (GrandTotalRow) is bold over the same fill at -0.499984740745262 as slots 0 and
        // 1, without their string-keyed call.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style = new Aspose.Cells.Style(c);
        // Slot 8 (HeaderRow) adds to slot 7's settings a string-keyed index-0 colour at 0.0 and a
        // string-keyed index-7 colour at -0.499984740745262.
        array[num++] = style;
        style.Font.IsBold = true;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style.SetColor(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, -0.499984740745262);
        style = new Aspose.Cells.Style(c);
        // Slot 9 (WholeTable) is the only fill at 0.5999938962981048. It pairs that fill with a
        // theme-1 font colour and a string-keyed index-7 colour at 0.7999816888943144.
        array[num++] = style;
        style.SetColor(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.SetColor(1, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.SetColor(2, Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.SetColor(7, StringTable.GetString(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        // The name id differs from all four methods above, and c.TableStyles is again passed as
        // the collection argument.
        var tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.GetString(-301185606));
        // The bindings run in descending order again, but the slot-to-element table differs:
        // array[9] goes to WholeTable, array[1] to PageFieldLabels, and array[0] to
        // PageFieldValues, which only this method binds.
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[9]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[8]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[7]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[6]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[5]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[4]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
        tableStyle.SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
        return tableStyle;
    }
}

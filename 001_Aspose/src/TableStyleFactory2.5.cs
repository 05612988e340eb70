/// <summary>
/// Builds four fixed table styles for a workbook from hard-coded settings. Each static method
/// follows the same path. It creates a run of Style objects bound to the given WorksheetCollection
/// and stores each one in a local array as it is built. It then shapes each style through chyq
/// calls and the Font and Pattern properties, creates a TableStyle on c.TableStyles, and passes
/// every array entry to cigk under one TableStyleElementType. The class holds no fields, so every
/// call creates new Style and TableStyle objects and no method reads anything another method
/// produced.
/// </summary>
internal sealed class TableStyleFactory2
{
    /// <summary>
    /// Produces a 13-element table style whose fills and borders use theme indexes 0 and 1, named
    /// by StringTable key -301185580. The styles are built in array order 0 to 12 and then handed
    /// out in reverse, so array[0] ends up as PageFieldValues and array[12] as WholeTable.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateNeutralTableStyle2(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // The length must equal the number of new Style calls below, which is 13. One more style
        // would make array[num++] throw IndexOutOfRangeException. One fewer would leave array[12]
        // null when it is passed to cigk.
        Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
        // Write cursor for the array. It is post-incremented as each style is stored, so after the
        // last style it equals array.Length.
        int num = 0;
        // Style is a reference type (it is assigned null above), so storing it before configuring
        // it is enough. Every later call on style changes the object already held in array[num -
        // 1].
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // array[2] only sets bold and a single four-argument chyq call with theme 1 and 0.0. It
        // becomes SecondRowSubheading.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        // array[3] is the richest of the bold styles. It sets a solid pattern and two theme-0
        // calls with first values 1 and 2, then a five-argument call with first value 0. It
        // becomes FirstRowSubheading.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        // Pattern is switched to Solid before the calls with first values 1 and 2. The same order
        // is kept in every style of this class that uses those two values.
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // array[4] and array[5] receive the same single call but remain separate objects, so
        // changing one later does not affect the other. They become ThirdColumnSubheading and
        // SecondColumnSubheading.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        // array[6] matches array[3] except for the final five-argument call. It becomes
        // FirstSubtotalRow.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        // array[7] and array[8] switch to StringTable key -301361009 and theme 0 with a negative
        // value. They become SecondColumnStripe and FirstColumnStripe.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.4499954222235786);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.4499954222235786);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.4499954222235786);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.4499954222235786);
        // array[9] uses the same key with first values 5 and 0. It becomes SecondRowStripe.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.249977111117893);
        // array[10] and array[11] are identical: bold with theme 0, and a solid fill from theme 1.
        // They become GrandTotalRow and HeaderRow.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        // array[12] carries the most settings, a solid theme-0 fill plus four five-argument calls
        // with first values 3, 4, 5 and 0. As the last style built, it becomes WholeTable.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // The table style is created against the workbook's TableStyles collection, with its name
        // taken from StringTable rather than written inline.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301185580));
        // The mapping runs backwards from index 12 to 0, and each of the 13 element types appears
        // once. Inserting a style anywhere in the build sequence shifts every element type before
        // it by one, so both halves must change together.
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, 1, array[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading, 1, array[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Follows the same 13-slot layout and element mapping as CreateNeutralTableStyle2. array[0] to
    /// array[2], array[10] and array[11] are built with identical calls. The fills and borders of
    /// array[3] to array[9] and array[12] use theme index 4 with positive values instead of theme
    /// 0. The result is named by StringTable key -301185730.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateAccentOneTableStyle(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // Thirteen new Style calls follow, so the length matches and num reaches 13.
        Aspose.Cells.Style[] array = new Aspose.Cells.Style[13];
        int num = 0;
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        // array[3] becomes FirstRowSubheading. Its fill uses theme 4 at 0.5999938962981048, and
        // its last call uses theme 4 at 0.7999816888943144.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        // array[4] and array[5] each make one call with theme 4 at 0.7999816888943144. They become
        // ThirdColumnSubheading and SecondColumnSubheading.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
        // array[7] and array[8] use key -301361009 with theme 4 at 0.3999755851924192. They become
        // SecondColumnStripe and FirstColumnStripe.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.3999755851924192);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 4, 0.5999938962981048);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 1, 0.249977111117893);
        // array[12], the WholeTable style, has a theme-4 fill but keeps the same four theme-1
        // calls as the neutral variant.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 4, 0.7999816888943144);
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // Apart from the name key, the element assignments below are identical to those in
        // CreateNeutralTableStyle2.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301185730));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[12]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[11]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowStripe, 1, array[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnStripe, 1, array[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, 1, array[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading, 1, array[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Builds an 11-element table style named by StringTable key -301186256. Compared with the two
    /// methods above, it drops SecondRowStripe, SecondColumnStripe and both column subheadings. In
    /// their place it uses FirstRowStripe and SecondSubtotalRow. Every five-argument call here uses
    /// key -301361009.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateSubtotalTableStyle(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // Eleven new Style calls follow. Adding one without enlarging this array would throw at
        // array[num++].
        Aspose.Cells.Style[] array = new Aspose.Cells.Style[11];
        int num = 0;
        // array[0] and array[1] are identical and become PageFieldValues and PageFieldLabels.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // array[2] to array[5] are bold styles that alternate theme-1 values 0.499984740745262 and
        // 0.0. Traced through the mapping, array[5] (0.0) goes to FirstSubtotalRow and array[4]
        // (0.4999…) to SecondSubtotalRow. Likewise, array[3] (0.0) goes to FirstRowSubheading and
        // array[2] (0.4999…) to SecondRowSubheading.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        // array[6] becomes FirstColumnStripe. After the solid fill it makes six five-argument
        // calls, including first values 8 and 7, which appear in no other style of this method.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(8, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        // array[7] becomes FirstRowStripe. It shares array[6]'s fill but keeps only the calls with
        // first values 5 and 0.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.3499862666707358);
        // array[8] becomes GrandTotalRow. It has a solid fill from theme 0 at 0.0 and theme-1
        // calls with first values 5 and 0.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 0, 0.0);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // array[9] becomes HeaderRow. It equals array[8] without the pattern and fill calls.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 1, 0.499984740745262);
        // array[10] becomes WholeTable. It makes one four-argument call and one five-argument call
        // with first value 7.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, -0.1499984740745262);
        // The mapping again runs from the highest index down, with 11 element types and 11 styles.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301186256));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldLabels, 1, array[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.PageFieldValues, 1, array[0]);
        return tableStyle;
    }

    /// <summary>
    /// Builds a 12-element table style named by StringTable key -301186847, with its fills and
    /// borders on theme 5. Unlike the other methods, it assigns no page field elements and does
    /// assign FirstColumn. Because the array is one shorter and still ends at index 0, array[0]
    /// goes to SecondRowSubheading.
    /// </summary>
    internal static Aspose.Cells.Tables.TableStyle CreateAccentFiveTableStyle(Aspose.Cells.WorksheetCollection c)
    {
        Aspose.Cells.Style style = null;
        // Twelve new Style calls follow, matching this length.
        Aspose.Cells.Style[] array = new Aspose.Cells.Style[12];
        int num = 0;
        // array[0] is bold only and becomes SecondRowSubheading. array[4] is built with the same
        // two settings and becomes SecondSubtotalRow.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        // array[1] becomes FirstRowSubheading. Its solid fill uses theme 5 at 0.7999816888943144,
        // and its final call uses theme 0 at 0.0.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // array[2] and array[3] are identical single-call styles. They become
        // ThirdColumnSubheading and SecondColumnSubheading.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        // array[5] becomes FirstSubtotalRow. It repeats array[1]'s bold and fill, then makes two
        // theme-5 calls at 0.5999938962981048 with first values 5 and 0.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.Pattern = Aspose.Cells.BackgroundType.Solid;
        style.chyq(1, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(2, Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        // array[6] and array[7] make the same four calls, with first values 3, 4, 5 and 0. They
        // differ only in the value, 0.0 versus 0.5999938962981048, and become FirstColumnStripe
        // and FirstRowStripe.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(3, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(5, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        style.chyq(0, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.5999938962981048);
        // array[8] becomes FirstColumn. It holds a single call with first value 4.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(4, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.0);
        // array[9] and array[10] switch to key -301361020 for their four theme-5 calls. array[9]
        // becomes GrandTotalRow. array[10] becomes HeaderRow and adds one more call with first
        // value 7 and key -301361009.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.Font.IsBold = true;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 1, 0.0);
        style.chyq(3, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(4, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(5, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(0, StringTable.xjd(-301361020), Aspose.Cells.ColorType.Theme, 5, 0.0);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 0, 0.0);
        // array[11] becomes WholeTable. It makes one four-argument call with theme 5 at
        // -0.249977111117893 and one five-argument call with first value 7.
        style = new Aspose.Cells.Style(c);
        array[num++] = style;
        style.chyq(0, Aspose.Cells.ColorType.Theme, 5, -0.249977111117893);
        style.chyq(7, StringTable.xjd(-301361009), Aspose.Cells.ColorType.Theme, 5, 0.7999816888943144);
        // The assignments below walk the array from index 11 down to 0. Keeping the 12 styles and
        // the 12 element types in step depends on that ordering.
        Aspose.Cells.Tables.TableStyle tableStyle = new Aspose.Cells.Tables.TableStyle(c.TableStyles, StringTable.xjd(-301186847));
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.WholeTable, 1, array[11]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, 1, array[10]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.GrandTotalRow, 1, array[9]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, 1, array[8]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowStripe, 1, array[7]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstColumnStripe, 1, array[6]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalRow, 1, array[5]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondSubtotalRow, 1, array[4]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, 1, array[3]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading, 1, array[2]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, 1, array[1]);
        tableStyle.cigk(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, 1, array[0]);
        return tableStyle;
    }
}

/*
 * Builds the built-in table styles named TableStyleLight1 to TableStyleLight21, TableStyleMedium1
 * to TableStyleMedium28 and TableStyleDark1 to TableStyleDark11, with one internal static factory
 * per name; each factory takes the WorksheetCollection that every new Style and the resulting
 * TableStyle are bound to. A factory creates Style objects one block at a time, setting bold,
 * numbered color slots from a theme index plus a trailing adjustment value, a solid pattern and
 * numbered borders, and stores each in a local array from index 0 upward. It then creates a
 * TableStyle under the given name on sheets.TableStyles and hands the array to Add from the
 * highest index down, so the last block built styles WholeTable and the first one styles a stripe
 * element. The class has no fields, so calls share no state, and each call returns a newly built
 * TableStyle.
 */
namespace Aspose.Cells.Tables
{
    ///<summary>
    ///Table style helper class.
    ///</summary>
    class BuiltInTableStyleHelper
    {

        /// <summary>
        /// Builds TableStyleLight1 from seven Style objects and returns it. The blocks fill eles in
        /// order 0 to 6, but the Add calls read eles from 6 down to 0, so the first block below
        /// styles FirstColumnStripe and the last block styles WholeTable. If sheets is null, the
        /// call fails no later than the sheets.TableStyles access.
        /// </summary>
        internal static TableStyle CreateTableStyleLight1(WorksheetCollection sheets)
        {
            // One variable is reused for every block. Each new Style is stored in eles before it
            // is configured. Because Style is a reference type (it can be assigned null), the
            // property and SetColor calls that follow still change the stored entry.
            Style style = null;
            // The length must match the number of blocks below. An eighth eles[i++] would throw
            // IndexOutOfRangeException, and one block too few would leave a null entry for an Add
            // call to pass on.
            Style[] eles = new Style[7];
            // i only moves forward through eles[i++]. After the seventh block it is 7 and is not
            // read again.
            int i = 0;

            // The eles[0] block, read last by FirstColumnStripe, sets a solid pattern and gives
            // color slots 1 and 2 the same theme-0 color with the same negative adjustment, so the
            // two slots never differ.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0,-0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0,-0.1499984740745262);

            // eles[1] is built exactly like eles[0] and goes to FirstRowStripe, so row banding and
            // column banding look the same.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0,-0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0,-0.1499984740745262);

            // eles[2] goes to LastColumn: bold text with color slot 0 on theme 1, and no fill or
            // border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[3] goes to FirstColumn and is set up exactly like eles[2], so both edge columns
            // look the same.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4] goes to TotalRow: the bold theme-1 look of the column entries plus a thin
            // border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);

            // eles[5] goes to HeaderRow: the same bold theme-1 settings, with the thin border at
            // index 0 instead of index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0);

            // eles[6] is the WholeTable entry. It is the only entry here that is not bold, and it
            // carries both thin theme-1 borders, at indices 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0);


            // The style is named here and linked to the workbook's table-style collection. Whether
            // the constructor also adds itself to that collection is decided inside TableStyle,
            // not here.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight1");
            // Every Add in this file passes 1 as its second argument. The eles index drops by one
            // per call, so WholeTable gets eles[6] and the last call, FirstColumnStripe, gets
            // eles[0].
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            // Nothing is cached, so each call builds seven new Style objects and a new TableStyle.
            return tableStyle;
        }



        /// <summary>
        /// Produces TableStyleLight2 with the seven-block layout of CreateTableStyleLight1, but
        /// takes the accent from theme index 4. Stripe fills, font color slot 0 and all borders use
        /// 4, where Light1 split them between themes 0 and 1.
        /// </summary>
        internal static TableStyle CreateTableStyleLight2(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] goes to FirstColumnStripe: a solid fill in slots 1 and 2 from theme 4 with a
            // positive adjustment, where Light1 used a negative one on theme 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            // eles[1] goes to FirstRowStripe and repeats eles[0] setting for setting, but it is
            // still a separate object.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            // eles[2] (LastColumn) is bold with color slot 0 on theme 4 and a negative adjustment.
            // The same pair of values recurs in every later block of this method.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);

            // eles[3] (FirstColumn) is identical to eles[2].
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);

            // eles[4] (TotalRow) adds a thin border at index 5. Its theme-4 color has adjustment
            // 0, unlike the adjusted font color next to it.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);

            // eles[5] (HeaderRow) keeps the bold adjusted text and moves the thin theme-4 border
            // to index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0);

            // eles[6] (WholeTable) drops bold but keeps the adjusted theme-4 font color and both
            // thin borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0);


            // Named TableStyleLight2. The seven Add calls below map eles[6] through eles[0] onto
            // the same element types as in CreateTableStyleLight1.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight2");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleLight3. It matches CreateTableStyleLight2 in structure and adjustment
        /// values, with theme index 5 in place of 4 in every SetColor and SetReadBorder call, so a
        /// change to this layout has to be repeated in each sibling method.
        /// </summary>
        internal static TableStyle CreateTableStyleLight3(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0], for FirstColumnStripe, fills slots 1 and 2 from theme 5 with the positive
            // adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);

            // eles[1], for FirstRowStripe, repeats that fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);

            // eles[2] ends up on LastColumn: bold theme-5 text with the negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);

            // eles[3] ends up on FirstColumn with the same settings.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);

            // eles[4] (TotalRow): a thin theme-5 border at index 5 with zero adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0);

            // eles[5] (HeaderRow): the thin border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0);

            // eles[6] (WholeTable): not bold, with borders at indices 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0);


            // Each element type gets its own Style object. No entry is shared between two Add
            // calls, even when two blocks are set up alike.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight3");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight4 follows the CreateTableStyleLight2 pattern with theme index 6. Across
        /// Light2 through Light7, the theme argument is the only thing that changes.
        /// </summary>
        internal static TableStyle CreateTableStyleLight4(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // The first stripe block fills both color slots from theme 6. The next block repeats
            // it, so the two stripe entries differ in nothing.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            // Column block eles[2]: bold, with a theme-6 font color and the negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            // Column block eles[3]: a copy of eles[2], used by FirstColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            // TotalRow block: border index 5, "thin", theme 6, adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0);

            // HeaderRow block: border index 0 with the same line style and color.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0);

            // WholeTable block: both borders, not bold.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0);


            // The Add order runs from WholeTable first to FirstColumnStripe last, reading eles
            // from index 6 down to 0.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight4");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight5 is the Light2 layout with every theme argument set to 7. i runs from 0
        /// to 7 as the seven blocks fill eles.
        /// </summary>
        internal static TableStyle CreateTableStyleLight5(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Worked index: this first block is stored at eles[0] (i becomes 1) and is read by the
            // last Add call, FirstColumnStripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            // This block is stored at eles[1] (i becomes 2) and is read by FirstRowStripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            // eles[2] has bold theme-7 font color and goes to LastColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            // eles[3] has the same settings and goes to FirstColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            // eles[4] (TotalRow): a thin border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0);

            // eles[5] (HeaderRow): a thin border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0);

            // eles[6] (WholeTable): borders 5 and 0 together, with regular-weight text.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0);


            // Named TableStyleLight5 and attached to sheets.TableStyles.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight5");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight6 uses theme 8 throughout; otherwise it matches CreateTableStyleLight2
        /// block for block.
        /// </summary>
        internal static TableStyle CreateTableStyleLight6(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // FirstColumnStripe entry: solid fill, with slots 1 and 2 on theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            // FirstRowStripe entry: the same fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            // LastColumn entry: bold text with theme-8 font color.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            // FirstColumn entry: the same as LastColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            // TotalRow: bold plus a thin border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0);

            // HeaderRow: bold plus a thin border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0);

            // WholeTable: not bold, with both thin borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0);


            // The returned TableStyle receives seven Add calls, one per element type.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight6");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight7 ends the Light2 to Light7 run with theme index 9. Its stripe fill value
        /// and font adjustment match those sibling methods exactly.
        /// </summary>
        internal static TableStyle CreateTableStyleLight7(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] is a theme-9 solid fill for the column stripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            // eles[1] is an identical fill for the row stripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            // eles[2] gives bold theme-9 text for the last column.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            // eles[3] gives the same text for the first column.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            // eles[4]: TotalRow, with a border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);

            // eles[5]: HeaderRow, with a border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);

            // eles[6]: WholeTable, with both borders and regular-weight text.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);


            // Named TableStyleLight7.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight7");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleLight8 from nine Style objects, because this layout also styles
        /// SecondRowStripe and SecondColumnStripe. Stripes use borders instead of fills here, and
        /// the header is the only filled entry, using theme 1.
        /// </summary>
        internal static TableStyle CreateTableStyleLight8(WorksheetCollection sheets)
        {
            Style style = null;
            // Nine slots for nine blocks. The Add calls below read eles[8] down to eles[0], so
            // eles[0] belongs to SecondColumnStripe here rather than to FirstColumnStripe as in
            // the seven-entry methods.
            Style[] eles = new Style[9];
            int i = 0;

            // eles[0] (SecondColumnStripe) has only a thin theme-1 border at index 3, with no
            // fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);

            // eles[1] (FirstColumnStripe) copies eles[0], so the two column stripes look the same.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);

            // eles[2] (SecondRowStripe) has only a thin border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);

            // eles[3] (FirstRowStripe) copies eles[2].
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);

            // eles[4] (LastColumn): bold, with color slot 0 on theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[5] (FirstColumn): the same as eles[4].
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[6] (TotalRow): bold, with a "double" border at index 5 in place of the thin
            // line used elsewhere in this method.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // eles[7] (HeaderRow): bold text with color slot 0 on theme 0 over a solid theme-1
            // fill in slots 1 and 2, so text and fill use different theme indices.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            // eles[8] (WholeTable): color slot 0 on theme 1 and thin borders at indices 3, 4, 5
            // and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0);


            // Nine Add calls follow, reading eles from index 8 down to 0.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight8");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            // SecondRowStripe is added between FirstRowStripe and FirstColumnStripe and takes
            // eles[2]. SecondColumnStripe is added last and takes eles[0].
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight9 uses the nine-entry layout of CreateTableStyleLight8 with theme index 4
        /// for borders and the header fill. The bold column text and the whole-table font stay on
        /// theme 1.
        /// </summary>
        internal static TableStyle CreateTableStyleLight9(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[9];
            int i = 0;

            // eles[0] has a thin theme-4 border at index 3, for SecondColumnStripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0);

            // eles[1] has the same border, for FirstColumnStripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0);

            // eles[2] has a thin theme-4 border at index 5, for SecondRowStripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);

            // eles[3] has the same border, for FirstRowStripe.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);

            // eles[4] has bold theme-1 text. These column entries do not change with the accent
            // theme.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[5] has the same bold theme-1 text, for FirstColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[6] (TotalRow): bold theme-1 text with a double theme-4 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 4, 0);

            // eles[7] (HeaderRow): bold theme-0 text on a solid theme-4 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            // eles[8] (WholeTable): theme-1 text and four thin theme-4 borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0);


            // Named TableStyleLight9, with the same nine-call mapping as Light8.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight9");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight10 is the Light8 layout with accent theme 5. Compared with
        /// CreateTableStyleLight9, only the accent index changes, from 4 to 5.
        /// </summary>
        internal static TableStyle CreateTableStyleLight10(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[9];
            int i = 0;

            // Column-stripe pair eles[0] and eles[1]: a thin index-3 border in theme 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0);

            // Row-stripe pair eles[2] and eles[3]: a thin index-5 border in theme 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0);

            // Column pair eles[4] and eles[5]: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // TotalRow entry eles[6]: a double index-5 border in theme 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 5, 0);

            // HeaderRow entry eles[7]: slot 0 on theme 0 and fill slots 1 and 2 on theme 5, all
            // with adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            // WholeTable entry eles[8]: borders at indices 3, 4, 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0);


            // eles[8] is read first and eles[0] last.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight10");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight11 repeats the nine-entry Light8 layout with accent theme 6.
        /// </summary>
        internal static TableStyle CreateTableStyleLight11(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[9];
            int i = 0;

            // eles[0] and eles[1] carry only the index-3 border, so the two column stripes look
            // alike.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0);

            // eles[2] and eles[3] carry only the index-5 border, so the two row stripes look
            // alike.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0);

            // eles[4] and eles[5] are the bold column styles on theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[6]: TotalRow, with a theme-6 double border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 6, 0);

            // eles[7]: HeaderRow, with a solid theme-6 fill and bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            // eles[8]: WholeTable, with four thin theme-6 borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0);


            // Named TableStyleLight11.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight11");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight12 is the Light8 layout with accent theme 7.
        /// </summary>
        internal static TableStyle CreateTableStyleLight12(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[9];
            int i = 0;

            // Stripe blocks eles[0] to eles[3] set borders only: index 3 for the column stripes
            // and index 5 for the row stripes.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0);

            // LastColumn (eles[4]) gets bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // FirstColumn (eles[5]) gets the same bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // TotalRow: a double theme-7 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 7, 0);

            // HeaderRow: a theme-7 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            // WholeTable: thin theme-7 borders at indices 3, 4, 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0);


            // Named TableStyleLight12, with nine entries passed to Add.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight12");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight13 is the Light8 layout with accent theme 8. Worked index trace: the nine
        /// blocks leave i at 9, and the Add calls use indices 8 down to 0.
        /// </summary>
        internal static TableStyle CreateTableStyleLight13(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[9];
            int i = 0;

            // eles[0] and eles[1]: a thin index-3 border in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0);

            // eles[2] and eles[3]: a thin index-5 border in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0);

            // eles[4] and eles[5]: bold text in theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[6]: a double border in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 8, 0);

            // eles[7]: header fill in theme 8, text in theme 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            // eles[8]: four thin borders in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0);


            // Named TableStyleLight13.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight13");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight14 ends the nine-entry run (Light8 to Light14) with accent theme 9.
        /// </summary>
        internal static TableStyle CreateTableStyleLight14(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[9];
            int i = 0;

            // Column stripes: a thin theme-9 border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0);

            // Row stripes: a thin theme-9 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);

            // Column emphasis: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a double theme-9 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 9, 0);

            // Header row: a theme-9 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            // Whole table: thin theme-9 borders at indices 3, 4, 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);


            // Named TableStyleLight14.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight14");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[8]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[7]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowStripe, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.SecondColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleLight15 from seven entries: shaded stripes as in
        /// CreateTableStyleLight1, a double total-row border, a medium header border, and a
        /// whole-table grid of six thin borders.
        /// </summary>
        internal static TableStyle CreateTableStyleLight15(WorksheetCollection sheets)
        {
            Style style = null;
            // The layout is back to seven entries, so eles[0] is FirstColumnStripe again and no
            // second-stripe elements are added.
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] and eles[1] use a solid theme-0 fill with the negative adjustment, the same
            // values Light1 uses.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // eles[2] and eles[3] give bold theme-1 text for LastColumn and FirstColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4] (TotalRow): a double border at index 5 in theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // eles[5] (HeaderRow): a "medium" border at index 0, heavier than the thin lines of
            // the grid.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // eles[6] (WholeTable): thin borders at indices 3, 4, 5, 0, 8 and 7. Indices 8 and 7
            // are used here for the first time in this file.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 1, 0);


            // Named TableStyleLight15.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight15");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight16 is the Light15 layout with accent theme 4 for the stripe fills and all
        /// borders; text stays on theme 1.
        /// </summary>
        internal static TableStyle CreateTableStyleLight16(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe entries: a theme-4 solid fill with the positive adjustment also used in
            // Light2.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            // Column entries: bold theme-1 text with no accent.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // TotalRow: a double theme-4 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 4, 0);

            // HeaderRow: a medium theme-4 border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 4, 0);

            // WholeTable: six thin theme-4 borders, including indices 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 4, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 4, 0);


            // Named TableStyleLight16.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight16");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight17 is CreateTableStyleLight16 with accent theme 5.
        /// </summary>
        internal static TableStyle CreateTableStyleLight17(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] and eles[1]: theme-5 fills for the column and row stripes.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);

            // eles[2] and eles[3]: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4]: a double index-5 border in theme 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 5, 0);

            // eles[5]: a medium index-0 border in theme 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 5, 0);

            // eles[6]: thin theme-5 borders at indices 3, 4, 5, 0, 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 5, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 5, 0);


            // Named TableStyleLight17.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight17");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight18 is the Light15 layout with accent theme 6 in the fills and borders.
        /// </summary>
        internal static TableStyle CreateTableStyleLight18(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // The stripe pair is filled from theme 6.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            // The column pair is bold on theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a double theme-6 line at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 6, 0);

            // Header row: a medium theme-6 line at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 6, 0);

            // Whole table: six thin theme-6 lines.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 6, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0);


            // Named TableStyleLight18.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight18");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight19 is the Light15 layout with accent theme 7.
        /// </summary>
        internal static TableStyle CreateTableStyleLight19(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] and eles[1]: identical theme-7 fills.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            // eles[2] and eles[3]: bold text in theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4]: a double border in theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 7, 0);

            // eles[5]: a medium border in theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 7, 0);

            // eles[6]: six thin borders in theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 7, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0);


            // Named TableStyleLight19.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight19");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight20 is the Light15 layout with accent theme 8. As in that layout, the
        /// header keeps bold text and gets no fill.
        /// </summary>
        internal static TableStyle CreateTableStyleLight20(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe fills in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            // Column text is bold, in theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // The total border is double, in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 8, 0);

            // The header border is medium, in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 8, 0);

            // The grid borders are thin, in theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 8, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0);


            // Named TableStyleLight20.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight20");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleLight21 ends the Light15 to Light21 run with accent theme 9.
        /// </summary>
        internal static TableStyle CreateTableStyleLight21(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe fills on theme 9 with the positive adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            // Bold theme-1 text for the edge columns.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // A double theme-9 border on the total row.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 9, 0);

            // A medium theme-9 border on the header.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 9, 0);

            // Six thin theme-9 grid borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 9, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 9, 0);


            // Named TableStyleLight21.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleLight21");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleMedium1: shaded theme-0 stripes, a header with a solid theme-1 fill and
        /// bold theme-0 text, a double total-row border, and a whole-table grid of five thin
        /// theme-1 borders.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium1(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // The stripe entries use the same theme-0 fill and negative adjustment as
            // CreateTableStyleLight1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // LastColumn and FirstColumn: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // TotalRow: a double border at index 5 in theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // HeaderRow: slot 0 on theme 0 and slots 1 and 2 on theme 1 under a solid pattern,
            // with no border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            // WholeTable: thin borders at indices 3, 4, 5, 0 and 7. Unlike the Light15 grid, there
            // is no index 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 1, 0);

            // Named TableStyleMedium1.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium1");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium2 is the Medium1 layout with accent theme 4 for the stripes, header fill
        /// and borders. Its grid borders carry a positive adjustment instead of 0.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium2(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe fills: theme 4 with the same positive value as the Light2 stripes.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            // Column entries: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // TotalRow: a double theme-4 border with adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 4, 0);

            // HeaderRow: bold theme-0 text on a theme-4 fill with adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            // WholeTable: five thin theme-4 borders, all with the same nonzero adjustment, so the
            // grid lines differ from the unadjusted total-row line.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.3999755851924192);

            // Named TableStyleMedium2.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium2");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium3 is CreateTableStyleMedium2 with accent theme 5.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium3(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-5 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);

            // Columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a double theme-5 line.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 5, 0);

            // Header: a theme-5 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            // Grid: thin theme-5 lines at indices 3, 4, 5, 0 and 7, all with the same positive
            // adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 5, 0.3999755851924192);

            // Named TableStyleMedium3.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium3");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium4 is CreateTableStyleMedium2 with accent theme 6.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium4(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] and eles[1]: a theme-6 stripe fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            // eles[2] and eles[3]: bold text on theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4]: a double theme-6 total-row border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 6, 0);

            // eles[5]: a header with a solid theme-6 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            // eles[6]: five thin theme-6 borders with the adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.3999755851924192);

            // Named TableStyleMedium4.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium4");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium5 is CreateTableStyleMedium2 with accent theme 7.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium5(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe fill from theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            // Bold theme-1 text for the edge columns.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // A double total border in theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 7, 0);

            // A header filled from theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            // A grid of five thin theme-7 borders with the adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.3999755851924192);

            // Named TableStyleMedium5.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium5");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium6 is CreateTableStyleMedium2 with accent theme 8.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium6(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            // Columns: bold, theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: double border, theme 8.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 8, 0);

            // Header: fill in theme 8, text in theme 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            // Grid: thin borders in theme 8, with the adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.3999755851924192);

            // Named TableStyleMedium6.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium6");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium7 ends the Medium1 to Medium7 run with accent theme 9.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium7(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe entries: a theme-9 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            // Column entries: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a double theme-9 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 9, 0);

            // Header row: a theme-9 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            // Whole table: five thin theme-9 borders with the adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.3999755851924192);

            // Named TableStyleMedium7.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium7");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleMedium8. The header, total row and both edge columns share one solid
        /// theme-1 fill with bold theme-0 text; the header and total row also get thick theme-0
        /// borders, and the whole table gets its own theme-0 fill.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium8(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe entries: a theme-0 fill with a larger negative adjustment than the
            // whole-table fill in eles[6], so stripes and body cells differ.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            style.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            style.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

            // eles[2] (LastColumn): bold theme-0 text on a solid theme-1 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            // eles[3] (FirstColumn): the same as eles[2].
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            // eles[4] (TotalRow): the same fill and text plus a thick theme-0 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // eles[5] (HeaderRow): the same again, with the thick border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // eles[6] (WholeTable): theme-1 text, a theme-0 fill with the smaller negative
            // adjustment, and thin theme-0 borders only at indices 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium8.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium8");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium9 is the Medium8 layout with accent theme 4 in place of the theme-0 and
        /// theme-1 fills; the borders stay on theme 0.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium9(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-4 fill with an adjustment that lies between the 0 of the column and
            // header fills and the value used for the whole table below.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

            // LastColumn: bold theme-0 text on a theme-4 fill with adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            // FirstColumn: the same as LastColumn.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            // TotalRow: the same, plus a thick theme-0 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // HeaderRow: the same, plus a thick theme-0 border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // WholeTable: theme-1 text, a theme-4 fill with the largest positive adjustment in
            // this method, and thin theme-0 borders at indices 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium9.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium9");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium10 is CreateTableStyleMedium9 with accent theme 5.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium10(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-5 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);

            // Columns: bold theme-0 text on a theme-5 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            // Total row: a thick theme-0 line at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // Header: a thick theme-0 line at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // Body: a theme-5 fill and thin theme-0 lines at indices 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium10.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium10");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium11 is CreateTableStyleMedium9 with accent theme 6.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium11(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] and eles[1]: a theme-6 stripe fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);

            // eles[2] and eles[3]: a solid theme-6 column fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            // eles[4]: the total row, with a thick index-5 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // eles[5]: the header, with a thick index-0 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // eles[6]: the whole table, with a theme-6 fill using the same adjustment as the
            // whole-table fill in Medium9.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium11.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium11");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium12 is CreateTableStyleMedium9 with accent theme 7.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium12(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe fill in theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);

            // Column fill in theme 7, with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            // Total row: a thick border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // Header: a thick border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // Body: a theme-7 fill with thin borders at indices 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium12.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium12");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium13 is CreateTableStyleMedium9 with accent theme 8.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium13(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe pair: a theme-8 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);

            // Edge columns: a theme-8 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            // Total row: a thick theme-0 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // Header row: a thick theme-0 border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // Whole table: a theme-8 fill and two thin theme-0 borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium13.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium13");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium14 ends the Medium8 to Medium14 run with accent theme 9.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium14(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-9 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);

            // Columns: a theme-9 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            // Total row: a thick index-5 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);
            style.SetReadBorder(5, "thick", ColorType.Theme, 0, 0);

            // Header row: a thick index-0 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);
            style.SetReadBorder(0, "thick", ColorType.Theme, 0, 0);

            // Body: a theme-9 fill with thin lines at indices 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            style.SetReadBorder(8, "thin", ColorType.Theme, 0, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);

            // Named TableStyleMedium14.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium14");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleMedium15. The column and header entries have a theme-1 fill with bold
        /// theme-0 text, the total row has only a double border, and the whole table has a frame
        /// that mixes medium and thin borders.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium15(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-0 fill with the negative adjustment used in Light1.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // LastColumn and FirstColumn: bold theme-0 text on a theme-1 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            // eles[4] (TotalRow): only a double theme-1 border at index 5. Unlike the total rows
            // of the earlier methods, it sets neither bold nor a font color.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // eles[5] (HeaderRow): the column fill and text plus a medium theme-1 border at index
            // 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // eles[6] (WholeTable): indices 5 and 0 are medium, while 3, 4, 8 and 7 are thin, all
            // in theme 1.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 1, 0);

            // Named TableStyleMedium15.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium15");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium16 is the Medium15 layout with theme 4 for the column and header fills.
        /// The borders stay on theme 1, and the whole table keeps only its two medium borders.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium16(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-0 fill, unchanged from Medium15.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Columns: bold theme-0 text on a theme-4 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            // TotalRow: only a double theme-1 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // HeaderRow: a theme-4 fill with a medium theme-1 border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // WholeTable: theme-1 text with medium borders at indices 5 and 0, and none of the
            // thin lines from Medium15.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Named TableStyleMedium16.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium16");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium17 is CreateTableStyleMedium16 with theme 5 for the column and header
        /// fills.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium17(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: the shared theme-0 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Edge columns: bold theme-0 text on a theme-5 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            // Total row: a double theme-1 border only.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-5 fill and a medium theme-1 border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Whole table: medium theme-1 borders at indices 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Named TableStyleMedium17.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium17");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium18 is CreateTableStyleMedium16 with theme 6 for the fills.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium18(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe pair: a theme-0 fill with the negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Column pair: a solid theme-6 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            // Total row: only a double border.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-6 fill with a medium border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Body: two medium borders and theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Named TableStyleMedium18.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium18");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium19 is CreateTableStyleMedium16 with theme 7 for the fills.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium19(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes stay on the theme-0 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Columns: a theme-7 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            // Total row: a double border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-7 fill and a medium border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Whole table: medium borders at indices 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Named TableStyleMedium19.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium19");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium20 is CreateTableStyleMedium16 with theme 8 for the fills.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium20(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-0 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Columns: a theme-8 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            // Total row: a double theme-1 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-8 fill and a medium theme-1 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Whole table: medium theme-1 borders on two sides.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Named TableStyleMedium20.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium20");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleMedium22. The stripes use the larger negative theme-0 adjustment from
        /// Medium8, the header is bold text with no fill or border, the total row gets a medium
        /// border, and the whole table combines a theme-0 fill with a six-line thin theme-1 grid.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium22(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-0 fill with the larger negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            style.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            style.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

            // eles[2] and eles[3]: bold theme-1 text with no fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4] (TotalRow): bold, with a medium theme-1 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);

            // eles[5] (HeaderRow): only bold theme-1 text. It is the only header in this file
            // without a fill or border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[6] (WholeTable): theme-1 text on a theme-0 fill with the smaller negative
            // adjustment, plus thin borders at indices 3, 4, 5, 0, 8 and 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            style.SetReadBorder(3, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 1, 0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 1, 0);

            // Named TableStyleMedium22.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium22");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium21 completes the Medium16 layout with theme 9 for the column and header
        /// fills.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium21(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: the theme-0 fill shared by Medium15 to Medium21.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Columns: a theme-9 fill with bold theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            // Total row: only a double theme-1 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-9 fill and a medium theme-1 border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Whole table: medium theme-1 borders at indices 5 and 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 1, 0);

            // Named TableStyleMedium21.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium21");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium23 is the Medium22 layout with accent theme 4 for the stripes, the total
        /// border and the body fill and grid. The column and header text stays bold theme 1.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium23(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: theme 4 with the same positive adjustment as the Medium9 stripes.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

            // Columns: bold theme-1 text with no fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // TotalRow: bold, with a medium theme-4 border at index 5 and adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 4, 0);

            // HeaderRow: only bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // WholeTable: a theme-4 fill with the larger positive adjustment and six thin theme-4
            // borders, each with the adjustment also used in the Medium2 grid.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(8, "thin", ColorType.Theme, 4, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.3999755851924192);

            // Named TableStyleMedium23.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium23");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium24 is CreateTableStyleMedium23 with accent theme 5.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium24(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-5 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);

            // Columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a medium theme-5 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 5, 0);

            // Header: bold text only.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Body: a theme-5 fill and six thin theme-5 borders with the adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(8, "thin", ColorType.Theme, 5, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 5, 0.3999755851924192);

            // Named TableStyleMedium24.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium24");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium25 is CreateTableStyleMedium23 with accent theme 6.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium25(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe pair: a theme-6 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);

            // Column pair: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a medium theme-6 line at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 6, 0);

            // Header row: bold, with no fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Whole table: a theme-6 fill and grid.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(8, "thin", ColorType.Theme, 6, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.3999755851924192);

            // Named TableStyleMedium25.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium25");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium26 is CreateTableStyleMedium23 with accent theme 7.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium26(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: theme 7.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);

            // Columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a medium theme-7 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 7, 0);

            // Header: bold only.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Body: a theme-7 fill with a thin theme-7 grid on six sides.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(8, "thin", ColorType.Theme, 7, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.3999755851924192);

            // Named TableStyleMedium26.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium26");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium27 is CreateTableStyleMedium23 with accent theme 8.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium27(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-8 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);

            // Edge columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a medium theme-8 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 8, 0);

            // Header: bold theme-1 text only.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Whole table: a theme-8 fill and six thin adjusted theme-8 borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(8, "thin", ColorType.Theme, 8, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.3999755851924192);

            // Named TableStyleMedium27.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium27");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleMedium28 ends the Medium22 to Medium28 run with accent theme 9.
        /// </summary>
        internal static TableStyle CreateTableStyleMedium28(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-9 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);

            // Columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a medium theme-9 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 9, 0);

            // Header: bold text, with no fill or border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Body: a theme-9 fill and six thin theme-9 borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(8, "thin", ColorType.Theme, 9, 0.3999755851924192);
            style.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.3999755851924192);

            // Named TableStyleMedium28.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleMedium28");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleDark1. Every entry has a solid theme-1 fill, with a different
        /// adjustment for each role. The edge columns, total row and header get bold theme-0 text
        /// and a medium theme-0 border on one side each.
        /// </summary>
        internal static TableStyle CreateTableStyleDark1(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // eles[0] and eles[1] use a theme-1 fill with the same adjustment as the edge-column
            // entries, so stripes and edge columns share one fill and differ only in text and
            // border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(2, ColorType.Theme, 1, 0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(2, ColorType.Theme, 1, 0.249977111117893);

            // eles[2] (LastColumn): bold theme-0 text and a medium theme-0 border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // eles[3] (FirstColumn): the same fill and text, with the medium border at index 4
            // instead, so each edge column gets its own border side.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0.249977111117893);
            style.SetColor(2, ColorType.Theme, 1, 0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // eles[4] (TotalRow): a smaller fill adjustment than the columns, plus a medium border
            // at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 1, 0.1499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // eles[5] (HeaderRow): a theme-1 fill with adjustment 0 and a medium border at index
            // 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // eles[6] (WholeTable): theme-0 text on a theme-1 fill with the largest adjustment in
            // this method, and no border.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0.4499954222235786);
            style.SetColor(2, ColorType.Theme, 1, 0.4499954222235786);

            // Named TableStyleDark1.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark1");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark2 is the Dark1 layout with accent theme 4. The stripes, edge columns and
        /// total row use theme-4 fills with negative adjustments, the header switches to theme 1,
        /// and the body uses theme 4 with adjustment 0.
        /// </summary>
        internal static TableStyle CreateTableStyleDark2(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe pair: a theme-4 fill with the same negative value as the edge columns below.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 4, -0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 4, -0.249977111117893);

            // LastColumn: bold theme-0 text and a medium theme-0 border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 4, -0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // FirstColumn: the same, with the medium border at index 4.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 4, -0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // TotalRow: a theme-4 fill with a larger negative adjustment than the stripes, plus a
            // medium border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, -0.499984740745262);
            style.SetColor(2, ColorType.Theme, 4, -0.499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // HeaderRow: a theme-1 fill rather than the accent, with a medium border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // WholeTable: theme-0 text on a theme-4 fill with adjustment 0, and no borders.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);

            // Named TableStyleDark2.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark2");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark3 is CreateTableStyleDark2 with accent theme 5.
        /// </summary>
        internal static TableStyle CreateTableStyleDark3(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-5 fill with the negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 5, -0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 5, -0.249977111117893);

            // LastColumn: bold, with a medium border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // FirstColumn: bold, with a medium border at index 4.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 5, -0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // Total row: a theme-5 fill with the larger negative adjustment, and a medium border
            // at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, -0.499984740745262);
            style.SetColor(2, ColorType.Theme, 5, -0.499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // Header: a theme-1 fill and a medium border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // Body: a theme-5 fill, theme-0 text, and no border.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            // Named TableStyleDark3.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark3");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark4 is CreateTableStyleDark2 with accent theme 6.
        /// </summary>
        internal static TableStyle CreateTableStyleDark4(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripe pair: a theme-6 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 6, -0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 6, -0.249977111117893);

            // Last column: a medium index-3 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // First column: a medium index-4 border.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // Total row: a theme-6 fill with the larger negative value.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, -0.499984740745262);
            style.SetColor(2, ColorType.Theme, 6, -0.499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // Header: a theme-1 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // Body: a theme-6 fill with adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);

            // Named TableStyleDark4.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark4");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark5 is CreateTableStyleDark2 with accent theme 7.
        /// </summary>
        internal static TableStyle CreateTableStyleDark5(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: theme 7 with the negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 7, -0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 7, -0.249977111117893);

            // LastColumn: a theme-7 fill and a medium border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // FirstColumn: a theme-7 fill and a medium border at index 4.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // TotalRow: a theme-7 fill with a larger negative adjustment, and a medium border at
            // index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, -0.499984740745262);
            style.SetColor(2, ColorType.Theme, 7, -0.499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // HeaderRow: a theme-1 fill and a medium border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // WholeTable: a theme-7 fill with adjustment 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            // Named TableStyleDark5.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark5");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark6 is CreateTableStyleDark2 with accent theme 8.
        /// </summary>
        internal static TableStyle CreateTableStyleDark6(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-8 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 8, -0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 8, -0.249977111117893);

            // Last column: bold, with a border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // First column: bold, with a border at index 4.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // Total row: a theme-8 fill with the larger negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, -0.499984740745262);
            style.SetColor(2, ColorType.Theme, 8, -0.499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // Header: a theme-1 fill with a border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // Body: a theme-8 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);

            // Named TableStyleDark6.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark6");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark7 ends the Dark2 to Dark7 run with accent theme 9.
        /// </summary>
        internal static TableStyle CreateTableStyleDark7(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-9 fill with the negative adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 9, -0.249977111117893);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 9, -0.249977111117893);

            // LastColumn: a medium theme-0 border at index 3.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(3, "medium", ColorType.Theme, 0, 0);

            // FirstColumn: a medium theme-0 border at index 4.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(4, "medium", ColorType.Theme, 0, 0);

            // TotalRow: a theme-9 fill with the larger negative value, and a border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, -0.499984740745262);
            style.SetColor(2, ColorType.Theme, 9, -0.499984740745262);
            style.SetReadBorder(5, "medium", ColorType.Theme, 0, 0);

            // HeaderRow: a theme-1 fill and a border at index 0.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 0, 0);

            // WholeTable: a theme-9 fill with adjustment 0 and theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            // Named TableStyleDark7.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark7");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// Builds TableStyleDark8. The stripes and body use theme-0 fills with different negative
        /// adjustments, the header is the only entry with a theme-1 fill and is not bold, and the
        /// edge columns and total row have bold theme-1 text with a double border on the total row.
        /// </summary>
        internal static TableStyle CreateTableStyleDark8(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-0 fill with a larger negative adjustment than the body fill in
            // eles[6].
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            style.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
            style.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);

            // eles[2] (LastColumn): bold theme-1 text with no fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[3] (FirstColumn): the same as eles[2].
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // eles[4] (TotalRow): bold, plus a double theme-1 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // eles[5] (HeaderRow): theme-0 text on a theme-1 fill, not bold, with no border.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 1, 0);
            style.SetColor(2, ColorType.Theme, 1, 0);

            // eles[6] (WholeTable): fill only, theme 0 with the smaller negative adjustment. No
            // font color is set here.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);

            // Named TableStyleDark8.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark8");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark9 is the Dark8 layout with two accents: theme 4 for the stripes and body,
        /// and theme 5 for the header fill.
        /// </summary>
        internal static TableStyle CreateTableStyleDark9(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-4 fill with a smaller positive adjustment than the body.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);

            // Edge columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: bold, with a double theme-1 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: theme-0 text on a theme-5 fill, a different theme from the rest of this
            // method.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);

            // Body: a theme-4 fill with the larger positive adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);

            // Named TableStyleDark9.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark9");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark10 is CreateTableStyleDark9 with theme 6 for the stripes and body and
        /// theme 7 for the header.
        /// </summary>
        internal static TableStyle CreateTableStyleDark10(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-6 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);

            // Columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a double border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-7 fill with theme-0 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);

            // Body: a theme-6 fill with the larger adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            // Named TableStyleDark10.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark10");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



        /// <summary>
        /// TableStyleDark11 is CreateTableStyleDark9 with theme 8 for the stripes and body and
        /// theme 9 for the header.
        /// </summary>
        internal static TableStyle CreateTableStyleDark11(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] eles = new Style[7];
            int i = 0;

            // Stripes: a theme-8 fill.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);

            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);

            // Columns: bold theme-1 text.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);

            // Total row: a double theme-1 border at index 5.
            style = new Style(sheets);
            eles[i++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0);
            style.SetReadBorder(5, "double", ColorType.Theme, 1, 0);

            // Header: a theme-9 fill, not bold.
            style = new Style(sheets);
            eles[i++] = style;
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);

            // Body: a theme-8 fill with the larger positive adjustment.
            style = new Style(sheets);
            eles[i++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            // Named TableStyleDark11.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "TableStyleDark11");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, eles[6]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, eles[5]);
            tableStyle.Add(TableStyleElementType.TotalRow, 1, eles[4]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, eles[3]);
            tableStyle.Add(TableStyleElementType.LastColumn, 1, eles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, eles[1]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, eles[0]);
            return tableStyle;
        }



    }
}

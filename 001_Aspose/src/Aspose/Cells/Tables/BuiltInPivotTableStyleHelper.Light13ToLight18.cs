/*
 * Builds six built-in pivot table styles, PivotStyleLight13 through PivotStyleLight18, as new
 * TableStyle objects constructed with the workbook's TableStyles collection. Each method creates a
 * fixed number of fresh Style objects one after another and stores them in an array through a
 * running index. It sets font, fill and border values on each one, then registers every array
 * entry with the TableStyle under one element type. Registration reads the array from the highest
 * index down, so the first Style built serves the last element added. Calls share no state: each
 * returns a new TableStyle with new Style objects, and the worksheet collection is the only input.
 */
using Aspose.Cells.Tables;

namespace Aspose.Cells.Tables
{
    internal partial class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Builds PivotStyleLight13 from twelve Style objects whose accent fills and borders use
        /// theme color 8. The array length must equal the number of new Style blocks below. One
        /// block too many throws IndexOutOfRangeException at styles[k++]. One too few leaves
        /// styles[11] null when it is handed to Add.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight13(WorksheetCollection sheets)
        {
            // style is reassigned at the start of every block, so its initial null is never read.
            Style style = null;
            Style[] styles = new Style[12];
            // k is the next free slot and also the count of Styles built so far; after the twelfth
            // block it is 12.
            int k = 0;

            // styles[0] later becomes SecondRowSubheading: bold text with SetColor slot 0 at theme
            // color 1 and no tint.
            style = new Style(sheets);
            // Storing the Style before configuring it works because Style is a reference type, so
            // the setters below change the object the array already holds.
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[1] later becomes FirstRowSubheading: bold text, a solid fill whose slots 1
            // and 2 get the same theme-8 color and tint, and a thin index-0 border in theme color
            // 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            // In this file, slots 1 and 2 are only colored in blocks that first set Pattern to
            // Solid, and the two slots always receive identical arguments.
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 8, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, 0.0);

            // styles[2] and styles[3] are identical, each with a single thin index-5 border. They
            // become ThirdColumnSubheading and SecondColumnSubheading, and they stay separate
            // instances.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.79998168889431442);

            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.79998168889431442);

            // styles[4] later becomes SecondSubtotalRow and repeats the bold theme-1 text of
            // styles[0], with no fill or border.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[5] later becomes FirstSubtotalRow. It is styles[1] with the index-0 border
            // moved to theme 8, plus a thin index-5 border. Both borders use a tint that differs
            // from the fill's tint.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 8, 0.79998168889431442);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.59999389629810485);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.59999389629810485);

            // styles[6] later becomes FirstColumnStripe: thin borders at indexes 3, 4, 5 and 0 in
            // untinted theme 8.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

            // styles[7] later becomes FirstRowStripe. It uses the same four border indexes as
            // styles[6], but with a nonzero tint.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.59999389629810485);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.59999389629810485);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.59999389629810485);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.59999389629810485);

            // styles[8] later becomes FirstColumn and carries only a thin index-4 border.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);

            // styles[9] later becomes GrandTotalRow: bold theme-1 text and medium borders at
            // indexes 3, 4, 5 and 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(3, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 8, 0.0);

            // styles[10] later becomes HeaderRow. It copies styles[9] and adds a thin index-7
            // border in theme 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(3, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0.0);

            // styles[11] is built last and registered first, as WholeTable. It only sets slot 0 to
            // theme 8 with a negative tint and adds a thin index-7 border.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetColor(0, ColorType.Theme, 8, -0.24997711111789321);
            style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.79998168889431442);

            // Registration walks from index 11 down to 0. For example, styles[11] goes to
            // WholeTable, styles[6] to FirstColumnStripe and styles[0] to SecondRowSubheading.
            // Every Add passes 1 as its second argument.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles,"PivotStyleLight13");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[0]);

            return tableStyle;
        }

        /// <summary>
        /// Same twelve blocks as Light13, in the same order, with theme color 8 replaced by 9 in
        /// every accent fill and border. The theme-1 text color and the theme-0 borders are
        /// unchanged. Reordering blocks here would silently change which element each Style serves,
        /// because the Add calls below use fixed indexes.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight14(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] styles = new Style[12];
            int k = 0;

            // styles[0] later becomes SecondRowSubheading: bold theme-1 text only.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[1] later becomes FirstRowSubheading: a solid theme-9 fill, with its index-0
            // border left in theme 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 9, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, 0.0);

            // styles[2] and styles[3] are identical single index-5 borders, used for
            // ThirdColumnSubheading and SecondColumnSubheading.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.79998168889431442);

            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.79998168889431442);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[5] later becomes FirstSubtotalRow, with the same fill as styles[1] and thin
            // theme-9 borders at indexes 5 and 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 9, 0.79998168889431442);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.59999389629810485);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.59999389629810485);

            // styles[6] and styles[7] become FirstColumnStripe and FirstRowStripe. They share
            // border indexes 3, 4, 5 and 0 and differ only in tint.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);

            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.59999389629810485);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.59999389629810485);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.59999389629810485);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.59999389629810485);

            // styles[8] later becomes FirstColumn, with one thin index-4 border.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);

            // styles[9] later becomes GrandTotalRow. styles[10], the HeaderRow, is the same except
            // for its extra thin index-7 border in theme 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(3, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 9, 0.0);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(3, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "medium", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 0, 0.0);

            // styles[11] is the WholeTable Style: slot 0 in theme 9 with a negative tint and a
            // thin index-7 border.
            style = new Style(sheets);
            styles[k++] = style;
            style.SetColor(0, ColorType.Theme, 9, -0.24997711111789321);
            style.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.79998168889431442);

            // The reverse mapping is the same as in Light13, so the two methods stay
            // index-for-index parallel.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight14");
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.SecondColumnSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.ThirdColumnSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[0]);

            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleLight15 from eleven Styles. Unlike Light13 and Light14, it registers no
        /// WholeTable, FirstColumn or column subheading element. Instead it fills
        /// FirstSubtotalColumn, PageFieldLabels and PageFieldValues. Fills and most borders use
        /// theme color 0 with negative tints, and text stays bold theme 1.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight15(WorksheetCollection sheets)
        {
            Style style = null;
            // Eleven slots match the eleven blocks; the Add calls index up to 10. A twelfth block
            // would throw at styles[k++].
            Style[] styles = new Style[11];
            int k = 0;

            // styles[0] and styles[1] are identical: a solid theme-0 fill in slots 1 and 2 and a
            // thin index-0 border with a stronger negative tint. They end up as PageFieldValues
            // and PageFieldLabels.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.34998626667073579);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.34998626667073579);

            // styles[2] later becomes SecondRowSubheading: bold theme-1 text and nothing else.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[3] later becomes FirstRowSubheading: the same bold text plus the thin theme-0
            // border at index 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.34998626667073579);

            // styles[4] later becomes SecondSubtotalRow and matches styles[2].
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[5] later becomes FirstSubtotalRow: bold text with thin borders at indexes 5
            // and 0. They are the only borders here colored with theme 1 and a positive tint.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);

            // styles[6], later FirstSubtotalColumn, is a fill-only Style. styles[8] repeats it for
            // FirstRowStripe.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            // styles[7] later becomes FirstColumnStripe. It adds thin borders at indexes 3 and 4
            // to the shared fill, with a tint between the fill's and the page field borders'.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.24997711111789321);
            style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.24997711111789321);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            // styles[9] later becomes GrandTotalRow: bold text on the shared fill with a thin
            // index-5 border.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.34998626667073579);

            // styles[10] later becomes HeaderRow and differs from styles[9] only by using border
            // index 0 instead of 5.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.34998626667073579);

            // The mapping runs from styles[10] to HeaderRow down to styles[0] to PageFieldValues,
            // with FirstSubtotalColumn taking styles[6]. Adding or removing a block would shift
            // every pairing.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight15");
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleLight16 with the same eleven-block layout and element mapping as
        /// Light15. The page field, header, grand total and subheading accents use theme color 4
        /// instead of theme 0. The stripe and subtotal-column blocks (styles[6] to styles[8]) keep
        /// Light15's theme-0 values exactly.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight16(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] styles = new Style[11];
            int k = 0;

            // styles[0] and styles[1] are identical: a solid fill from theme 4 in slots 1 and 2
            // and a thin index-0 border from theme 4 with a smaller tint. They become
            // PageFieldValues and PageFieldLabels.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 4, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 4, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[3] later becomes FirstRowSubheading: bold text plus the theme-4 index-0
            // border.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[5] later becomes FirstSubtotalRow. Its index-5 and index-0 borders use
            // untinted theme 4, where Light15 used tinted theme 1.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);

            // From here through styles[8], the blocks match Light15 argument for argument.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.24997711111789321);
            style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.24997711111789321);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            // styles[9] and styles[10] become GrandTotalRow and HeaderRow. Both have bold text on
            // the theme-4 fill and differ only in border index, 5 versus 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 4, 0.79998168889431442);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 4, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.3999755851924192);

            // The registration order is the same as in Light15, from HeaderRow at index 10 down to
            // PageFieldValues at index 0.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight16");
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleLight17 as a block-for-block copy of Light16 with theme color 5 in
        /// place of 4. Tints, border indexes, line weights and the theme-0 stripe blocks are
        /// unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight17(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] styles = new Style[11];
            int k = 0;

            // styles[0] and styles[1] are identical theme-5 fill-and-border Styles for
            // PageFieldValues and PageFieldLabels.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 5, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 5, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[5] later becomes FirstSubtotalRow: bold text with untinted theme-5 borders at
            // indexes 5 and 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);

            // styles[6] to styles[8] keep the theme-0 fill, and only styles[7] adds borders, at
            // indexes 3 and 4.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.24997711111789321);
            style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.24997711111789321);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            // styles[9] later becomes GrandTotalRow and styles[10] becomes HeaderRow, both on the
            // theme-5 fill.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 5, 0.79998168889431442);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 5, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);

            // The registration order is the same as in Light15 and Light16.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight17");
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            return tableStyle;
        }

        /// <summary>
        /// Builds PivotStyleLight18 as a block-for-block copy of Light16 with theme color 6 in
        /// place of 4. The remaining arguments are unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight18(WorksheetCollection sheets)
        {
            Style style = null;
            Style[] styles = new Style[11];
            int k = 0;

            // styles[0] and styles[1] are identical theme-6 fill-and-border Styles for
            // PageFieldValues and PageFieldLabels.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 6, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 6, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // styles[5] later becomes FirstSubtotalRow: bold text with untinted theme-6 borders at
            // indexes 5 and 0.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

            // styles[6] to styles[8] keep the theme-0 fill shared by Light15 to Light18, and only
            // styles[7] adds borders.
            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);
            style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.24997711111789321);
            style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.24997711111789321);

            style = new Style(sheets);
            styles[k++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.14999847407452621);
            style.SetColor(2, ColorType.Theme, 0, -0.14999847407452621);

            // styles[9] later becomes GrandTotalRow and styles[10] becomes HeaderRow, both on the
            // theme-6 fill, with borders at index 5 and index 0 respectively.
            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 6, 0.79998168889431442);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.3999755851924192);

            style = new Style(sheets);
            styles[k++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.79998168889431442);
            style.SetColor(2, ColorType.Theme, 6, 0.79998168889431442);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);

            // The reverse mapping from styles[10] down to styles[0] is the same as in the three
            // methods above.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight18");
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);

            return tableStyle;
        }
    }

}

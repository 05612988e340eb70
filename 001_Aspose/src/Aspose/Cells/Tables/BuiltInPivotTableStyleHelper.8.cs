/*
 * Builds built-in pivot table styles for a workbook: each static method creates a fixed list of
 * Style objects bound to the given WorksheetCollection, configures them one by one, then attaches
 * them to a new TableStyle under a fixed name, one style per table element. Nothing is shared
 * between calls, and each call returns new Style and TableStyle objects. The Light25 to Light28
 * methods follow one ten-style recipe and differ from each other only in the name and one theme
 * number (6, 7, 8, 9). The Light3 to Light6 methods follow an eleven-style recipe and likewise
 * differ only in the name and one theme number (5, 6, 7, 8).
 */
namespace Aspose.Cells.Tables
{
    /// <summary>
    /// Has no fields or instance members; every member shown is a static factory that takes the
    /// worksheet collection and returns a finished TableStyle.
    /// </summary>
    internal class BuiltInPivotTableStyleHelper
    {
        #region 'Light'

        /// <summary>
        /// Returns a ten-element pivot style whose look comes from theme number 6, with a few
        /// borders drawn from theme number 1. Each part of the result is its own Style object, so a
        /// caller can change one element's format without touching the others.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight25(WorksheetCollection sheets)
        {
            // One variable is reused for every style. Each new Style is stored in the array before
            // its setters run, and that works because Style is a reference type: the setters on
            // the variable change the same object the array slot points to.
            Style style = null;
            // The array length must equal the number of 'styles[index++]' steps below, which is
            // ten here. An eleventh step would throw IndexOutOfRangeException. Fewer steps would
            // leave a null slot that is still passed to Add at the end.
            var styles = new Style[10];
            int index = 0;

            style = new Style(sheets);
            // This is slot 0, and it ends up on PageFieldLabels. Slots 0 to 3 get identical
            // settings but remain four separate objects, one per element.
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            // Slots 4 and 5 share the same solid fill. The pattern and both color slots 1 and 2
            // are set together, with the same theme and tint in each.
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);

            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            // These two borders use theme number 1 rather than the method's theme 6. Slot 5, which
            // becomes FirstRowStripe, is the only style here that mixes the two themes.
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            // Slots 7, 8 and 9 add borders in the method's own theme. Each later slot uses more
            // border indices: one, then one different, then five.
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 6, 0.0);

            // The name string is the only identifier the result carries. The Light26 to Light28
            // methods pass their own names and otherwise repeat this body with a different theme
            // number.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight25");

            // Styles are attached in reverse order of creation. After the tenth step 'index' is
            // 10, so styles[9], the last one built (five borders), goes to WholeTable, and
            // styles[0], the first one built, goes to PageFieldLabels. Every Add passes 1 as its
            // second argument. Reordering the build steps above would silently move formats
            // between elements.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Same recipe as CreatePivotTableStyleLight25, with theme number 7 in place of 6. The
        /// theme-1 borders on the row-stripe style are unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight26(WorksheetCollection sheets)
        {
            Style style = null;
            // Ten slots again. Adding or removing a build step means changing this size and the
            // Add indices at the end together.
            var styles = new Style[10];
            int index = 0;

            style = new Style(sheets);
            styles[index++] = style;

            // Slots 0 to 3 only set color slot 0 with a negative tint of theme 7. Each is a
            // separate object for PageFieldLabels, SecondSubtotalRow, FirstSubtotalRow and
            // FirstSubtotalColumn in turn.
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);

            // Slot 5 repeats the fill of slot 4 and adds two theme-1 borders. It is mapped to
            // FirstRowStripe, while slot 4 goes to FirstColumnStripe.
            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            // Slots 7, 8 and 9 become GrandTotalRow, HeaderRow and WholeTable. Their border theme
            // matches the method's theme number 7, and the tint is 0.0.
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 7, 0.0);

            // The name is fixed per method, so two calls produce two distinct objects with the
            // same name.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight26");

            // Slot-to-element pairing is identical to Light25: index 9 down to 0 covers WholeTable
            // through PageFieldLabels.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Ten-style recipe shared with Light25 and Light26, built here from theme number 8.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight27(WorksheetCollection sheets)
        {
            Style style = null;
            // The size stays tied to the ten 'index++' steps below. A mismatch either throws or
            // hands a null style to Add.
            var styles = new Style[10];
            int index = 0;

            style = new Style(sheets);
            styles[index++] = style;

            // Each of slots 0 to 3 is a separate Style with only color slot 0 set. Changing one of
            // them later does not change the other three.
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);

            // The fill tint here is positive, while the tint on color slot 0 elsewhere in this
            // method is negative. Only slots 4 and 5 carry a solid pattern.
            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            // Borders for slot 5 take theme 1, as in every method of this ten-style group,
            // whatever the method's own theme number is.
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            // Slot 9 carries the most borders of the ten slots (indices 3, 4, 5, 0 and 8), and it
            // becomes WholeTable.
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 8, 0.0);

            // Only the name and the theme number 8 set this result apart from the Light25, Light26
            // and Light28 results.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight27");

            // Reverse mapping again. For example, styles[7] was the eighth style built (one
            // border, index 5), and it is attached to GrandTotalRow.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Last of the ten-style group; every theme reference except the theme-1 borders uses theme
        /// number 9.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight28(WorksheetCollection sheets)
        {
            Style style = null;
            // Ten slots, filled in order 0 to 9 by the 'index++' steps.
            var styles = new Style[10];
            int index = 0;

            style = new Style(sheets);
            styles[index++] = style;

            // Slots 0 to 3 and slot 6 all get the same color slot 0 setting and nothing else
            // except where borders are added later.
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);

            // Slot 5: the same solid fill as slot 4 plus two thin borders in theme 1 with a
            // positive tint.
            style = new Style(sheets);
            styles[index++] = style;

            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            style.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.499984740745262);
            style.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            // Slot 7 gets a border at index 5 and slot 8 at index 0; the two use different border
            // indices.
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);

            style = new Style(sheets);
            styles[index++] = style;

            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(8, "thin", ColorType.Theme, 9, 0.0);

            // The name string pairs this result with theme number 9; nothing else in the body
            // records which variant it is.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight28");

            // With ten slots, indices 9 to 0 map in turn to WholeTable, HeaderRow, GrandTotalRow,
            // FirstColumn, FirstRowStripe, FirstColumnStripe, FirstSubtotalColumn,
            // FirstSubtotalRow, SecondSubtotalRow and PageFieldLabels.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumn, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Builds an eleven-element pivot style around theme number 5. Unlike the ten-style group,
        /// it covers the row subheadings and PageFieldValues and leaves out FirstColumn and
        /// FirstSubtotalColumn, and it uses bold fonts.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight3(WorksheetCollection sheets)
        {
            Style style = null;
            // Eleven slots for the eleven 'index++' steps below. The final Add calls read indices
            // 10 down to 0, so the size, the step count and those indices must stay in step.
            var styles = new Style[11];
            int index = 0;

            // Slots 0 and 1 get the same two thin borders and no color. They become
            // PageFieldValues and PageFieldLabels, in that order.
            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);

            // Slots 2 to 5 are bold and alternate color slot 0 between theme 5 and theme 1. Slot 2
            // becomes SecondRowSubheading, slot 3 FirstRowSubheading, slot 4 SecondSubtotalRow and
            // slot 5 FirstSubtotalRow.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 5, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 5, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // Slot 6 sets six border indices (3, 4, 5, 0, 8, 7) over a solid fill. It is the most
            // heavily bordered style in this method and becomes FirstColumnStripe.
            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(8, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(7, "thin", ColorType.Theme, 5, 0.5999938962981048);

            // Slot 7 has the same fill as slot 6 but only border indices 5 and 0. It becomes
            // FirstRowStripe.
            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.5999938962981048);

            // Slot 8 is the only style here that combines bold, color slot 0 in theme 1, a solid
            // fill from theme 0 and borders. It becomes GrandTotalRow.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, 0.0);
            style.SetColor(2, ColorType.Theme, 0, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);

            // Slot 9 is like slot 8 without the fill. It becomes HeaderRow.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);

            // Slot 10 carries only one border, at index 7, with a positive tint. It becomes
            // WholeTable, so the other elements supply most of the visible formatting.
            style = new Style(sheets);
            styles[index++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 5, 0.7999816888943144);

            // The only difference between the Light3, Light4, Light5 and Light6 results is this
            // name and the theme number; theme 1 and theme 0 appear in each of them.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight3");

            // Reverse mapping over eleven slots. After the last step 'index' is 11, so styles[10]
            // is the last style built and goes to WholeTable, and styles[0] goes to
            // PageFieldValues. Inserting a build step shifts every later slot by one.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Same eleven-style recipe as CreatePivotTableStyleLight3, with theme number 6 in place of
        /// 5.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight4(WorksheetCollection sheets)
        {
            Style style = null;
            // Eleven slots; the Add block below reads every index from 10 to 0 exactly once.
            var styles = new Style[11];
            int index = 0;

            // Slots 0 and 1 are built identically but stay distinct objects, for PageFieldValues
            // and PageFieldLabels.
            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

            // Bold slots alternate theme 6 and theme 1 for color slot 0: slots 2 and 4 use theme
            // 6, slots 3 and 5 use theme 1.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // The column-stripe style combines a solid fill at tint 0.7999816888943144 with six
            // borders at tint 0.5999938962981048, all from theme 6.
            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(8, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.5999938962981048);

            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);

            // The fill in slot 8 comes from theme 0, not the method's theme 6, while its borders
            // use theme 6 at tint 0.0.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, 0.0);
            style.SetColor(2, ColorType.Theme, 0, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            // The single border of the WholeTable style reuses the fill tint value,
            // 0.7999816888943144, instead of the stripe borders' tint.
            style.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.7999816888943144);

            // The name identifies the variant; everything else follows the Light3 recipe with
            // theme number 6.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight4");

            // Pairings match Light3: for example, styles[6], the seventh style built, goes to
            // FirstColumnStripe, and styles[7] goes to FirstRowStripe.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Eleven-style recipe with theme number 7 throughout, except for the fixed theme 1 text
        /// settings and the theme 0 fill in slot 8.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight5(WorksheetCollection sheets)
        {
            Style style = null;
            // Array size and the eleven build steps below must match; a twelfth step would throw
            // IndexOutOfRangeException.
            var styles = new Style[11];
            int index = 0;

            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);

            // Slot 2 and slot 4 are identical bold theme-7 styles, and slot 3 and slot 5 are
            // identical bold theme-1 styles. Each pair is still kept as separate objects for
            // separate elements.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 7, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 7, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // Slot 6's border list also covers indices 8 and 7, which slot 7 below does not have.
            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(8, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.5999938962981048);

            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);

            // Slot 8 sets the pattern after the bold and color slot 0 settings and before color
            // slots 1 and 2, the same order used by every method in this group.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, 0.0);
            style.SetColor(2, ColorType.Theme, 0, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);

            // WholeTable's style sets color slot 0 in theme 1 and one border at index 7 in theme
            // 7.
            style = new Style(sheets);
            styles[index++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 7, 0.7999816888943144);

            // Name string for the theme-7 variant; separate calls return separate, equally named
            // objects.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight5");

            // styles[10] to styles[0] map in turn to WholeTable, HeaderRow, GrandTotalRow,
            // FirstRowStripe, FirstColumnStripe, FirstSubtotalRow, SecondSubtotalRow,
            // FirstRowSubheading, SecondRowSubheading, PageFieldLabels and PageFieldValues.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return tableStyle;
        }

        /// <summary>
        /// Last of the eleven-style group, built with theme number 8.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleLight6(WorksheetCollection sheets)
        {
            Style style = null;
            // Eleven slots, filled from 0 upward by 'index++'.
            var styles = new Style[11];
            int index = 0;

            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

            // Slots 2 to 5 are all bold and differ only in whether color slot 0 uses theme 8 or
            // theme 1.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);

            // Solid fill plus six thin borders, all in theme 8. This style becomes
            // FirstColumnStripe.
            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(8, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.5999938962981048);

            style = new Style(sheets);
            styles[index++] = style;
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);

            // GrandTotalRow style: bold theme-1 color slot 0, a solid theme-0 fill and two theme-8
            // borders.
            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, 0.0);
            style.SetColor(2, ColorType.Theme, 0, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);

            style = new Style(sheets);
            styles[index++] = style;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(7, "thin", ColorType.Theme, 8, 0.7999816888943144);

            // Name for the theme-8 variant; the body otherwise matches Light3 to Light5.
            TableStyle tableStyle = new TableStyle(sheets.TableStyles, "PivotStyleLight6");

            // The same reverse mapping as Light3 to Light5; a maintainer adding an element must
            // add a build step, grow the array and shift these indices together.
            tableStyle.Add(TableStyleElementType.WholeTable, 1, styles[10]);
            tableStyle.Add(TableStyleElementType.HeaderRow, 1, styles[9]);
            tableStyle.Add(TableStyleElementType.GrandTotalRow, 1, styles[8]);
            tableStyle.Add(TableStyleElementType.FirstRowStripe, 1, styles[7]);
            tableStyle.Add(TableStyleElementType.FirstColumnStripe, 1, styles[6]);
            tableStyle.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            tableStyle.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            tableStyle.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            tableStyle.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            tableStyle.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            tableStyle.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return tableStyle;
        }

        #endregion
    }
}

/*
 * Builds new TableStyle objects for six pivot styles: Light7, Light8, Light9, Medium1, Medium10
 * and Medium11. Every method follows the same path. It creates one Style per table element, bound
 * to the given WorksheetCollection, and sets that Style's bold flag, colors, fill pattern and
 * borders. It stores each Style in a fixed-size array at a running index. It then creates a
 * TableStyle on sheets.TableStyles under the style's name and adds each array entry under its
 * element type. The methods share no state, and each call creates fresh Style objects, so two
 * results never share a Style.
 */
namespace Aspose.Cells.Tables
{
    /// <summary>
    ///  Represents the help class used to create built-in Pivot Table styles.
    /// </summary>
    internal partial class BuiltInPivotTableStyleHelper
    {
        // Pivot Style Light 7
        internal static TableStyle CreatePivotTableStyleLight7(WorksheetCollection sheets)
        {
            // st always refers to the Style created most recently. Each braced block only groups
            // statements; it does not scope them. A statement moved below the next "st = new
            // Style" line would therefore configure the wrong element.
            Style st = null;
            // The array length must equal the number of Style creations below, which is 11 here. A
            // twelfth creation would throw IndexOutOfRangeException at sts[index++]. One creation
            // fewer would leave sts[10] null when it is passed to the WholeTable Add call.
            Style[] sts = new Style[11];
            // index counts creations, so each Style's slot is its creation order. PageFieldValues
            // gets slot 0 and WholeTable gets slot 10.
            int index = 0;
            // The trailing element name is only a note. The element a Style serves is fixed by the
            // Add call further down that reads its slot, so keep the note and that call in step.
            st = new Style(sheets); sts[index++] = st;//PageFieldValues
            {
                // The two borders, at 5 and 0, use theme index 9 with 0 as the last value. The
                // PageFieldLabels style created next repeats both calls exactly.
                st.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
                st.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);
            }
            st = new Style(sheets); sts[index++] = st;//PageFieldLabels
            {
                st.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
                st.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);
            }
            st = new Style(sheets); sts[index++] = st;//SecondRowSubheading
            {
                // Bold text plus one SetColor call with first argument 0. FirstRowSubheading,
                // next, differs only in its theme index: 1 instead of 9.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 9, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//SecondSubtotalRow
            {
                // Both subtotal styles copy the two subheading styles above exactly: theme index 9
                // for the second, theme index 1 for the first.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 9, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnStripe
            {
                // This is the only style in this method with six borders, at 3, 4, 5, 0, 8 and 7.
                // All six use the same line name and theme arguments, so changing the stripe
                // border means editing every one of those calls.
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
                st.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.5999938962981048);
                st.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.5999938962981048);
                st.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.5999938962981048);
                st.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.5999938962981048);
                st.SetReadBorder(8, "thin", ColorType.Theme, 9, 0.5999938962981048);
                st.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowStripe
            {
                // FirstRowStripe has the same solid fill pair as FirstColumnStripe, but only the
                // borders at 5 and 0.
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
                st.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.5999938962981048);
                st.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//GrandTotalRow
            {
                // GrandTotalRow is the only style here whose fill calls use theme index 0. Its two
                // borders match those on HeaderRow and on the page field styles.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, 0);
                st.SetColor(2, ColorType.Theme, 0, 0);
                st.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
                st.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);
            }
            st = new Style(sheets); sts[index++] = st;//HeaderRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(5, "thin", ColorType.Theme, 9, 0);
                st.SetReadBorder(0, "thin", ColorType.Theme, 9, 0);
            }
            st = new Style(sheets); sts[index++] = st;//WholeTable
            {
                // WholeTable has a single SetColor call with first argument 0 and one border at 7.
                // Its last value, 0.7999816888943144, matches the stripe fills.
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(7, "thin", ColorType.Theme, 9, 0.7999816888943144);
            }
            // The line name is passed as a plain string, so a misspelt name is not caught at
            // compile time. The Add calls below run from the last-created Style back to the first,
            // and each passes 1 as its second argument. For example, WholeTable was the eleventh
            // creation, so sts[10] is added first.
            TableStyle pts = new TableStyle(sheets.TableStyles, "PivotStyleLight7");
            pts.Add(TableStyleElementType.WholeTable, 1, sts[10]);
            pts.Add(TableStyleElementType.HeaderRow, 1, sts[9]);
            pts.Add(TableStyleElementType.GrandTotalRow, 1, sts[8]);
            pts.Add(TableStyleElementType.FirstRowStripe, 1, sts[7]);
            pts.Add(TableStyleElementType.FirstColumnStripe, 1, sts[6]);
            pts.Add(TableStyleElementType.FirstSubtotalRow, 1, sts[5]);
            pts.Add(TableStyleElementType.SecondSubtotalRow, 1, sts[4]);
            pts.Add(TableStyleElementType.FirstRowSubheading, 1, sts[3]);
            pts.Add(TableStyleElementType.SecondRowSubheading, 1, sts[2]);
            pts.Add(TableStyleElementType.PageFieldLabels, 1, sts[1]);
            // PageFieldValues, created first at slot 0, is added last. Each element type appears
            // exactly once in this list.
            pts.Add(TableStyleElementType.PageFieldValues, 1, sts[0]);

            return pts;
        }


        // pivot table style light 8
        internal static TableStyle CreatePivotTableStyleLight8(WorksheetCollection sheets)
        {

            // Follows the same build-then-add pattern as Light7, but with no page field styles and
            // with an added FirstColumn. The slots therefore shift even where element names match:
            // FirstRowStripe is sts[6] here but sts[7] in Light7, while HeaderRow is sts[9] in
            // both.
            Style st = null;
            // Eleven creations follow, filling slots 0 to 10.
            Style[] sts = new Style[11];
            int index = 0;
            st = new Style(sheets); sts[index++] = st;//SecondRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowSubheading
            {
                // Unlike the bare SecondRowSubheading before it, FirstRowSubheading adds a solid
                // fill with last value -0.1499984740745262 and a border at 0 with theme index 0.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
                st.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, 0);
            }
            st = new Style(sheets); sts[index++] = st;//SecondColumnSubheading
            {
                // SecondColumnSubheading gets a single border and nothing else. Light7 adds no
                // style for this element.
                st.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.3499862666707358);
            }
            st = new Style(sheets); sts[index++] = st;//SecondSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalRow
            {
                st.Font.IsBold = true;
                // FirstSubtotalRow uses the same fill as FirstRowSubheading but puts two borders,
                // at 5 and 0, in place of that style's single border at 0.
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
                st.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
                st.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.3499862666707358);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.3499862666707358);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnStripe
            {
                // Both stripe styles set four borders, at 3, 4, 5 and 0, with theme index 0. They
                // differ only in the last value: -0.4499954222235786 here and -0.3499862666707358
                // for FirstRowStripe.
                st.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.4499954222235786);
                st.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.4499954222235786);
                st.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.4499954222235786);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.4499954222235786);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowStripe
            {
                st.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.3499862666707358);
                st.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.3499862666707358);
                st.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.3499862666707358);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.3499862666707358);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumn
            {
                // FirstColumn carries only a border at 4, with theme index 1 and last value
                // 0.4999847407452620.
                st.SetReadBorder(4, "thin", ColorType.Theme, 1, 0.4999847407452620);
            }
            st = new Style(sheets); sts[index++] = st;//GrandTotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // GrandTotalRow and HeaderRow both use "medium" borders on 3, 4, 5 and 0 with
                // identical theme arguments. HeaderRow also adds a thin border at 7 with theme
                // index 0.
                st.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.4999847407452620);
            }
            st = new Style(sheets); sts[index++] = st;//HeaderRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(3, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(4, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(5, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(0, "medium", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);
            }
            st = new Style(sheets); sts[index++] = st;//WholeTable
            {
                // WholeTable pairs the theme 1 SetColor call with a border at 7. This border uses
                // the same negative last value as the subheading fills.
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(7, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            // The Add calls again run in reverse creation order. FirstColumn, the eighth creation,
            // reads sts[7].
            TableStyle pts = new TableStyle(sheets.TableStyles, "PivotStyleLight8");
            pts.Add(TableStyleElementType.WholeTable, 1, sts[10]);
            pts.Add(TableStyleElementType.HeaderRow, 1, sts[9]);
            pts.Add(TableStyleElementType.GrandTotalRow, 1, sts[8]);
            pts.Add(TableStyleElementType.FirstColumn, 1, sts[7]);
            pts.Add(TableStyleElementType.FirstRowStripe, 1, sts[6]);
            pts.Add(TableStyleElementType.FirstColumnStripe, 1, sts[5]);
            pts.Add(TableStyleElementType.FirstSubtotalRow, 1, sts[4]);
            pts.Add(TableStyleElementType.SecondSubtotalRow, 1, sts[3]);
            pts.Add(TableStyleElementType.SecondColumnSubheading, 1, sts[2]);
            pts.Add(TableStyleElementType.FirstRowSubheading, 1, sts[1]);
            pts.Add(TableStyleElementType.SecondRowSubheading, 1, sts[0]);

            return pts;
        }


        // pivot table style light 9
        internal static TableStyle CreatePivotTableStyleLight9(WorksheetCollection sheets)
        {

            // The element list is Light8's plus ThirdColumnSubheading at slot 2. That shifts every
            // later slot up by one, so HeaderRow is sts[10] here rather than sts[9].
            Style st = null;
            // Twelve creations follow, so the length is 12.
            Style[] sts = new Style[12];
            int index = 0;
            st = new Style(sheets); sts[index++] = st;//SecondRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0.0);
                st.Pattern = BackgroundType.Solid;
                // Where Light8 used theme index 0 or 1 for fills and most borders, this method
                // uses theme index 4.
                st.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, 0);
            }
            st = new Style(sheets); sts[index++] = st;//ThirdColumnSubheading
            {
                // ThirdColumnSubheading and SecondColumnSubheading are set up identically, with
                // one border at 5. They are still two separate Style objects in two slots.
                st.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//SecondColumnSubheading
            {
                st.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//SecondSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
                // FirstSubtotalRow uses the same fill as FirstRowSubheading, with borders at 5 and
                // 0 that have last value 0.5999938962981048.
                st.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.5999938962981048);
                st.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnStripe
            {
                // FirstColumnStripe borders use 0 as the last value. FirstRowStripe, next, uses
                // the same four borders with 0.5999938962981048.
                st.SetReadBorder(3, "thin", ColorType.Theme, 4, 0);
                st.SetReadBorder(4, "thin", ColorType.Theme, 4, 0);
                st.SetReadBorder(5, "thin", ColorType.Theme, 4, 0);
                st.SetReadBorder(0, "thin", ColorType.Theme, 4, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowStripe
            {
                st.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.5999938962981048);
                st.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.5999938962981048);
                st.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.5999938962981048);
                st.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumn
            {
                // FirstColumn has a single border at 4 with theme index 4 and last value 0,
                // matching the column stripe borders.
                st.SetReadBorder(4, "thin", ColorType.Theme, 4, 0);
            }
            st = new Style(sheets); sts[index++] = st;//GrandTotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // GrandTotalRow and HeaderRow repeat Light8's "medium" borders on four sides, with
                // theme index 4 in place of 1.
                st.SetReadBorder(3, "medium", ColorType.Theme, 4, 0);
                st.SetReadBorder(4, "medium", ColorType.Theme, 4, 0);
                st.SetReadBorder(5, "medium", ColorType.Theme, 4, 0);
                st.SetReadBorder(0, "medium", ColorType.Theme, 4, 0);
            }
            st = new Style(sheets); sts[index++] = st;//HeaderRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(3, "medium", ColorType.Theme, 4, 0);
                st.SetReadBorder(4, "medium", ColorType.Theme, 4, 0);
                st.SetReadBorder(5, "medium", ColorType.Theme, 4, 0);
                st.SetReadBorder(0, "medium", ColorType.Theme, 4, 0);
                // As in Light8, only HeaderRow adds the thin border at 7 with theme index 0.
                st.SetReadBorder(7, "thin", ColorType.Theme, 0, 0);
            }
            st = new Style(sheets); sts[index++] = st;//WholeTable
            {
                // Unlike the other methods in this file, the WholeTable SetColor call with first
                // argument 0 uses theme index 4 with a negative last value rather than theme 1
                // with 0.
                st.SetColor(0, ColorType.Theme, 4, -0.2499771111178930);
                st.SetReadBorder(7, "thin", ColorType.Theme, 4, 0.7999816888943144);
            }
            // ThirdColumnSubheading is read from sts[2] and SecondColumnSubheading from sts[3].
            // Swapping these indices would silently swap the two identical styles' roles.
            TableStyle pts = new TableStyle(sheets.TableStyles, "PivotStyleLight9");
            pts.Add(TableStyleElementType.WholeTable, 1, sts[11]);
            pts.Add(TableStyleElementType.HeaderRow, 1, sts[10]);
            pts.Add(TableStyleElementType.GrandTotalRow, 1, sts[9]);
            pts.Add(TableStyleElementType.FirstColumn, 1, sts[8]);
            pts.Add(TableStyleElementType.FirstRowStripe, 1, sts[7]);
            pts.Add(TableStyleElementType.FirstColumnStripe, 1, sts[6]);
            pts.Add(TableStyleElementType.FirstSubtotalRow, 1, sts[5]);
            pts.Add(TableStyleElementType.SecondSubtotalRow, 1, sts[4]);
            pts.Add(TableStyleElementType.SecondColumnSubheading, 1, sts[3]);
            pts.Add(TableStyleElementType.ThirdColumnSubheading, 1, sts[2]);
            pts.Add(TableStyleElementType.FirstRowSubheading, 1, sts[1]);
            pts.Add(TableStyleElementType.SecondRowSubheading, 1, sts[0]);

            return pts;
        }

        // pivot table style medium 1
        internal static TableStyle CreatePivotTableStyleMedium1(WorksheetCollection sheets)
        {

            // This method adds FirstColumnSubheading and FirstHeaderCell to the Light7 element
            // set, giving 13 creations in all, the most in this file.
            Style st = null;
            // Slots run from 0 to 12, so WholeTable is sts[12].
            Style[] sts = new Style[13];
            int index = 0;
            st = new Style(sheets); sts[index++] = st;//PageFieldValues
            {
                // The two page field styles each set borders at 5 and 0 with theme index 0 and
                // last value -0.1499984740745262. The same value recurs in this method's
                // subheading borders and in the WholeTable border.
                st.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.1499984740745262);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            st = new Style(sheets); sts[index++] = st;//PageFieldLabels
            {
                st.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.1499984740745262);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            st = new Style(sheets); sts[index++] = st;//SecondRowSubheading
            {
                // SecondRowSubheading has a fill but, unlike the Light styles, no bold flag.
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
                st.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowSubheading
            {
                // FirstRowSubheading sets a theme 0 SetColor call with first argument 0, a fill
                // with -0.3499862666707358 and borders at 0 and 7.
                st.SetColor(0, ColorType.Theme, 0, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
                st.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.1499984740745262);
                st.SetReadBorder(7, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnSubheading
            {
                // FirstColumnSubheading gets only the border at 0 that the row subheadings also
                // carry.
                st.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            st = new Style(sheets); sts[index++] = st;//SecondSubtotalRow
            {
                // SecondSubtotalRow copies SecondRowSubheading's fill and adds bold with theme
                // index 1.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
                st.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalRow
            {
                // FirstSubtotalRow copies FirstRowSubheading's SetColor and fill values but adds
                // bold and drops the borders.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 0, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 0, -0.3499862666707358);
                st.SetColor(2, ColorType.Theme, 0, -0.3499862666707358);
            }
            st = new Style(sheets); sts[index++] = st;//FirstHeaderCell
            {
                // FirstHeaderCell is only bold text with a theme 0 SetColor call. It has no fill
                // and no borders.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 0, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnStripe
            {
                // FirstColumnStripe borders sit at 3 and 4. FirstRowStripe, next, uses 5, 0 and 7.
                // Both use theme index 1 with last value 0.4999847407452620.
                st.SetReadBorder(3, "thin", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(4, "thin", ColorType.Theme, 1, 0.4999847407452620);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowStripe
            {
                st.SetReadBorder(5, "thin", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(0, "thin", ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(7, "thin", ColorType.Theme, 1, 0.4999847407452620);
            }
            st = new Style(sheets); sts[index++] = st;//GrandTotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // GrandTotalRow has a single "double" border at 5, the only "double" line in this
                // file.
                st.SetReadBorder(5, "double", ColorType.Theme, 1, 0.4999847407452620);
            }
            st = new Style(sheets); sts[index++] = st;//HeaderRow
            {
                st.SetColor(0, ColorType.Theme, 0, 0);
                st.Pattern = BackgroundType.Solid;
                // The HeaderRow fill uses the same theme arguments as the stripe borders, and its
                // border at 7 repeats them.
                st.SetColor(1, ColorType.Theme, 1, 0.4999847407452620);
                st.SetColor(2, ColorType.Theme, 1, 0.4999847407452620);
                st.SetReadBorder(7, "thin", ColorType.Theme, 1, 0.4999847407452620);
            }
            st = new Style(sheets); sts[index++] = st;//WholeTable
            {
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(7, "thin", ColorType.Theme, 0, -0.1499984740745262);
            }
            // FirstHeaderCell, the eighth creation, is read from sts[7].
            TableStyle pts = new TableStyle(sheets.TableStyles, "PivotStyleMedium1");
            pts.Add(TableStyleElementType.WholeTable, 1, sts[12]);
            pts.Add(TableStyleElementType.HeaderRow, 1, sts[11]);
            pts.Add(TableStyleElementType.GrandTotalRow, 1, sts[10]);
            pts.Add(TableStyleElementType.FirstRowStripe, 1, sts[9]);
            pts.Add(TableStyleElementType.FirstColumnStripe, 1, sts[8]);
            pts.Add(TableStyleElementType.FirstHeaderCell, 1, sts[7]);
            pts.Add(TableStyleElementType.FirstSubtotalRow, 1, sts[6]);
            pts.Add(TableStyleElementType.SecondSubtotalRow, 1, sts[5]);
            pts.Add(TableStyleElementType.FirstColumnSubheading, 1, sts[4]);
            pts.Add(TableStyleElementType.FirstRowSubheading, 1, sts[3]);
            pts.Add(TableStyleElementType.SecondRowSubheading, 1, sts[2]);
            pts.Add(TableStyleElementType.PageFieldLabels, 1, sts[1]);
            pts.Add(TableStyleElementType.PageFieldValues, 1, sts[0]);

            return pts;
        }

        // pivot table style medium 10
        internal static TableStyle CreatePivotTableStyleMedium10(WorksheetCollection sheets)
        {

            // Medium10 has 12 creations. Its page field styles carry a solid fill instead of
            // borders, and every fill and border call here uses theme index 5.
            Style st = null;
            Style[] sts = new Style[12];
            int index = 0;
            // The two page field styles are identical: each has a solid fill with last value
            // 0.7999816888943144.
            st = new Style(sheets); sts[index++] = st;//PageFieldValues
            {
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//PageFieldLabels
            {
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//SecondRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowSubheading
            {
                // FirstRowSubheading uses the same fill as the page fields. FirstSubtotalRow,
                // below, uses 0.5999938962981048 instead.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//SecondSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
                st.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalColumn
            {
                // FirstSubtotalColumn appears only in Medium10 and Medium11 in this file. It is
                // bold with "medium" borders on 3, 4, 5 and 0.
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.SetReadBorder(3, "medium", ColorType.Theme, 5, 0.5999938962981048);
                st.SetReadBorder(4, "medium", ColorType.Theme, 5, 0.5999938962981048);
                st.SetReadBorder(5, "medium", ColorType.Theme, 5, 0.5999938962981048);
                st.SetReadBorder(0, "medium", ColorType.Theme, 5, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnStripe
            {
                // The stripe border values, 0.3999755851924192, sit between those of the subtotal
                // fills and the page fills. The column stripe uses borders 3 and 4, and the row
                // stripe uses 5, 0 and 7.
                st.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.3999755851924192);
                st.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.3999755851924192);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowStripe
            {
                st.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.3999755851924192);
                st.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.3999755851924192);
                st.SetReadBorder(7, "thin", ColorType.Theme, 5, 0.3999755851924192);
            }
            st = new Style(sheets); sts[index++] = st;//GrandTotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // GrandTotalRow mixes line names on one style: "thin" at 5 and "medium" at 0, both
                // with the same theme arguments.
                st.SetReadBorder(5, "thin", ColorType.Theme, 5, -0.2499771111178930);
                st.SetReadBorder(0, "medium", ColorType.Theme, 5, -0.2499771111178930);
            }
            st = new Style(sheets); sts[index++] = st;//HeaderRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 0, 0);
                st.Pattern = BackgroundType.Solid;
                // HeaderRow is the only style here that fills with last value 0. Its "medium"
                // border at 5 repeats GrandTotalRow's negative value.
                st.SetColor(1, ColorType.Theme, 5, 0);
                st.SetColor(2, ColorType.Theme, 5, 0);
                st.SetReadBorder(5, "medium", ColorType.Theme, 5, -0.2499771111178930);
            }
            st = new Style(sheets); sts[index++] = st;//WholeTable
            {
                // Unlike the Light methods, WholeTable gets no border here, only the theme 1
                // SetColor call.
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            // FirstSubtotalColumn, the seventh creation, is read from sts[6].
            TableStyle pts = new TableStyle(sheets.TableStyles, "PivotStyleMedium10");
            pts.Add(TableStyleElementType.WholeTable, 1, sts[11]);
            pts.Add(TableStyleElementType.HeaderRow, 1, sts[10]);
            pts.Add(TableStyleElementType.GrandTotalRow, 1, sts[9]);
            pts.Add(TableStyleElementType.FirstRowStripe, 1, sts[8]);
            pts.Add(TableStyleElementType.FirstColumnStripe, 1, sts[7]);
            pts.Add(TableStyleElementType.FirstSubtotalColumn, 1, sts[6]);
            pts.Add(TableStyleElementType.FirstSubtotalRow, 1, sts[5]);
            pts.Add(TableStyleElementType.SecondSubtotalRow, 1, sts[4]);
            pts.Add(TableStyleElementType.FirstRowSubheading, 1, sts[3]);
            pts.Add(TableStyleElementType.SecondRowSubheading, 1, sts[2]);
            pts.Add(TableStyleElementType.PageFieldLabels, 1, sts[1]);
            pts.Add(TableStyleElementType.PageFieldValues, 1, sts[0]);

            return pts;
        }

        // pivot table style medium 11
        internal static TableStyle CreatePivotTableStyleMedium11(WorksheetCollection sheets)
        {

            // This method matches Medium10 line for line, except that theme index 6 replaces 5 in
            // every fill and border call. A change to one method's layout usually needs the same
            // edit in the other.
            Style st = null;
            // Twelve creations, as in Medium10, so the same slot numbers apply.
            Style[] sts = new Style[12];
            int index = 0;
            st = new Style(sheets); sts[index++] = st;//PageFieldValues
            {
                // Page field fills use theme index 6 with last value 0.7999816888943144, which is
                // also used by FirstRowSubheading.
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//PageFieldLabels
            {
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//SecondRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowSubheading
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
                st.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            }
            st = new Style(sheets); sts[index++] = st;//SecondSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // FirstSubtotalRow fills with 0.5999938962981048, the same value as the
                // FirstSubtotalColumn borders created next.
                st.Pattern = BackgroundType.Solid;
                st.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
                st.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstSubtotalColumn
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // The four "medium" borders must keep identical arguments, as in Medium10, for the
                // subtotal column to match on every side.
                st.SetReadBorder(3, "medium", ColorType.Theme, 6, 0.5999938962981048);
                st.SetReadBorder(4, "medium", ColorType.Theme, 6, 0.5999938962981048);
                st.SetReadBorder(5, "medium", ColorType.Theme, 6, 0.5999938962981048);
                st.SetReadBorder(0, "medium", ColorType.Theme, 6, 0.5999938962981048);
            }
            st = new Style(sheets); sts[index++] = st;//FirstColumnStripe
            {
                // The stripe borders use last value 0.3999755851924192, as in Medium10, but with
                // theme index 6.
                st.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.3999755851924192);
                st.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.3999755851924192);
            }
            st = new Style(sheets); sts[index++] = st;//FirstRowStripe
            {
                st.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.3999755851924192);
                st.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.3999755851924192);
                st.SetReadBorder(7, "thin", ColorType.Theme, 6, 0.3999755851924192);
            }
            st = new Style(sheets); sts[index++] = st;//GrandTotalRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 1, 0);
                // As in Medium10, "thin" at 5 and "medium" at 0 share theme 6 and last value
                // -0.2499771111178930.
                st.SetReadBorder(5, "thin", ColorType.Theme, 6, -0.2499771111178930);
                st.SetReadBorder(0, "medium", ColorType.Theme, 6, -0.2499771111178930);
            }
            st = new Style(sheets); sts[index++] = st;//HeaderRow
            {
                st.Font.IsBold = true;
                st.SetColor(0, ColorType.Theme, 0, 0);
                st.Pattern = BackgroundType.Solid;
                // HeaderRow fills with theme index 6 and last value 0. Its bold, theme 0 SetColor
                // call matches Medium10.
                st.SetColor(1, ColorType.Theme, 6, 0);
                st.SetColor(2, ColorType.Theme, 6, 0);
                st.SetReadBorder(5, "medium", ColorType.Theme, 6, -0.2499771111178930);
            }
            st = new Style(sheets); sts[index++] = st;//WholeTable
            {
                // WholeTable again sets only the theme 1 SetColor call and no border.
                st.SetColor(0, ColorType.Theme, 1, 0);
            }
            // The Add calls and slot indices are identical to Medium10's. Only the name passed to
            // the TableStyle constructor differs.
            TableStyle pts = new TableStyle(sheets.TableStyles, "PivotStyleMedium11");
            pts.Add(TableStyleElementType.WholeTable, 1, sts[11]);
            pts.Add(TableStyleElementType.HeaderRow, 1, sts[10]);
            pts.Add(TableStyleElementType.GrandTotalRow, 1, sts[9]);
            pts.Add(TableStyleElementType.FirstRowStripe, 1, sts[8]);
            pts.Add(TableStyleElementType.FirstColumnStripe, 1, sts[7]);
            pts.Add(TableStyleElementType.FirstSubtotalColumn, 1, sts[6]);
            pts.Add(TableStyleElementType.FirstSubtotalRow, 1, sts[5]);
            pts.Add(TableStyleElementType.SecondSubtotalRow, 1, sts[4]);
            pts.Add(TableStyleElementType.FirstRowSubheading, 1, sts[3]);
            pts.Add(TableStyleElementType.SecondRowSubheading, 1, sts[2]);
            pts.Add(TableStyleElementType.PageFieldLabels, 1, sts[1]);
            pts.Add(TableStyleElementType.PageFieldValues, 1, sts[0]);

            // Returns the TableStyle holding all twelve element styles added above.
            return pts;
        }
    }
}

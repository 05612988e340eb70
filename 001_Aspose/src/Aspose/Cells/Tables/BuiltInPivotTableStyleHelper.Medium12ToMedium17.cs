/*
 * Builds six predefined pivot table styles, each in its own static method that takes the
 * workbook's WorksheetCollection and returns a new TableStyle. Every method follows the same path:
 * it allocates a fixed-size Style array, creates each Style against the same sheets object, sets
 * bold, font color, fill and borders from theme color indexes, and stores each Style at the next
 * slot through a running counter. When all slots are filled, it constructs a TableStyle named
 * "PivotStyleMedium12" through "PivotStyleMedium17" against sheets.TableStyles. It then adds the
 * styles to element types in reverse slot order, so the last Style built serves WholeTable and the
 * first serves PageFieldValues. The methods share no fields and can be called in any order;
 * Medium12 to Medium14 use twelve slots and differ only in the theme index used for fills and
 * borders, while Medium15 to Medium17 use thirteen slots and add ThirdRowSubheading.
 */
namespace Aspose.Cells.Tables
{
    using Aspose.Cells;
    internal partial class BuiltInPivotTableStyleHelper
    {
        /// <summary>
        /// Builds the twelve element styles for "PivotStyleMedium12". Fills and borders use theme
        /// color index 7, body and subheading fonts use theme index 1, and the header row font uses
        /// theme index 0. The sheets argument is passed to every Style constructor and supplies
        /// TableStyles, so a null value fails no later than the read of sheets.TableStyles.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium12(WorksheetCollection sheets)
        {

            Style style = null;
            // The array length must equal the number of creation blocks below (twelve). One more
            // block would make styles[num++] throw IndexOutOfRangeException, and one fewer would
            // leave styles[11] null when it is handed to Add for WholeTable.
            Style[] styles = new Style[12];
            // num is the next free slot and ends at 12. The slot a block lands in fixes its
            // element, so moving a block changes which element it styles: slot k is used by the
            // Add call at position 12 - k counting from one.
            int num = 0;
            // Slot 0 is bound to PageFieldValues. It only sets a fill and keeps the Style's
            // default font and borders.
            style = new Style(sheets);
            styles[num++] = style;


            // Each fill block in this file sets Pattern to Solid before giving both the Solid and
            // Pattern color keys the same theme index and value. Keeping the two keys equal makes
            // them agree no matter which one is read.
            style.Pattern = BackgroundType.Solid;


            // Theme index 7 with 0.7999816888943144. Slots 0, 1 and 3 all use this pair, so page
            // fields and the first row subheading share one fill.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 7, 0.7999816888943144);



            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 7, 0.7999816888943144);



            // Slot 1, bound to PageFieldLabels, copies slot 0 exactly, so page field labels and
            // values get the same fill.
            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;



            style.SetColor(BackgroundType.Solid, ColorType.Theme, 7, 0.7999816888943144);


            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 7, 0.7999816888943144);



            // Slot 2, bound to SecondRowSubheading, changes only the font: bold, theme 1. It has
            // no fill or border.
            style = new Style(sheets);
            styles[num++] = style;

            style.Font.IsBold = true;


            // FontKeyType.Color picks the font color as the target of SetColor, unlike the
            // BackgroundType keys used for fills. Theme index 1 is passed with 0.0.
            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            // Slot 3, bound to FirstRowSubheading, is slot 2's bold font plus the same fill pair
            // as slots 0 and 1.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 7, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 7, 0.7999816888943144);



            // Slot 4, bound to SecondSubtotalRow, repeats slot 2: a bold theme 1 font with no
            // fill.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            // Slot 5, bound to FirstSubtotalRow, adds a fill with 0.5999938962981048 instead of
            // the 0.7999816888943144 used by slots 0, 1 and 3.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;



            style.SetColor(BackgroundType.Solid, ColorType.Theme, 7, 0.5999938962981048);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 7, 0.5999938962981048);



            // Slot 6, bound to FirstSubtotalColumn, has no fill. It frames the cell with four
            // medium borders.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            // SetReadBorder takes the side, a line-style string, a color type, a theme index and a
            // value. The four calls here give every side "medium" with theme 7 and
            // 0.5999938962981048.
            style.SetReadBorder(BorderType.BottomBorder, "medium", ColorType.Theme, 7, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "medium", ColorType.Theme, 7, 0.5999938962981048);

            style.SetReadBorder(BorderType.LeftBorder, "medium", ColorType.Theme, 7, 0.5999938962981048);

            style.SetReadBorder(BorderType.RightBorder, "medium", ColorType.Theme, 7, 0.5999938962981048);



            // Slot 7 carries only thin top and bottom borders, yet it is the Style bound to
            // FirstColumnStripe by the Add sequence below.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 7, 0.3999755851924192);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 7, 0.3999755851924192);



            // Slot 8 carries thin left and right borders and is bound to FirstRowStripe. The value
            // 0.3999755851924192 matches slot 7.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 7, 0.3999755851924192);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 7, 0.3999755851924192);

            // A third thin entry with the same color is written for BorderType.DiagonalDown on
            // this stripe Style.
            style.SetReadBorder(BorderType.DiagonalDown, "thin", ColorType.Theme, 7, 0.3999755851924192);



            // Slot 9, bound to GrandTotalRow, mixes a thin left border with a medium right border.
            // Both use theme 7 with -0.249977111117893.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 7, -0.249977111117893);

            style.SetReadBorder(BorderType.RightBorder, "medium", ColorType.Theme, 7, -0.249977111117893);



            // Slot 10, bound to HeaderRow, is the only slot here with a theme 0 font. It sits on a
            // fill of theme 7 at 0.0 and has a medium left border.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 7, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 7, 0.0);


            style.SetReadBorder(BorderType.LeftBorder, "medium", ColorType.Theme, 7, -0.249977111117893);




            // Slot 11, the last one filled, is bound to WholeTable. It sets only a theme 1 font
            // color: no bold, no fill and no border.
            style = new Style(sheets);
            styles[num++] = style;
            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);





            // The style name string and sheets.TableStyles are the only inputs to the container.
            // The twelve Add calls that follow supply its content.
            TableStyle pivotTableStyleMedium = new TableStyle(sheets.TableStyles, "PivotStyleMedium12");
            // The Add calls walk the slots from 11 down to 0, and every call passes 1 as the
            // middle argument. For example, num stopped at 12, so styles[11] is the block created
            // last and styles[0] the first, bound to PageFieldValues at the end.
            pivotTableStyleMedium.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            pivotTableStyleMedium.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            pivotTableStyleMedium.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            // The TableStyle is returned to the caller; this method keeps no reference to it or to
            // the styles array.
            return pivotTableStyleMedium;
        }


        /// <summary>
        /// Produces "PivotStyleMedium13". Its block order, fonts and values match Medium12, but
        /// every fill and border uses theme index 8 where Medium12 uses 7. Slot k still goes to the
        /// same element as in Medium12.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium13(WorksheetCollection sheets)
        {

            Style style = null;
            // Twelve slots, one per creation block, as in Medium12. The array size and the block
            // count must change together.
            Style[] styles = new Style[12];
            int num = 0;
            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            // Theme 8 with 0.7999816888943144 for the slot 0 fill, shared by slots 1 and 3.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 8, 0.7999816888943144);



            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 8, 0.7999816888943144);



            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;



            style.SetColor(BackgroundType.Solid, ColorType.Theme, 8, 0.7999816888943144);


            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 8, 0.7999816888943144);



            style = new Style(sheets);
            styles[num++] = style;

            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 8, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 8, 0.7999816888943144);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;



            // Slot 5's fill, like Medium12's, uses 0.5999938962981048 rather than the value of the
            // page field fills.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 8, 0.5999938962981048);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 8, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            // Slot 6 gets four medium borders in theme 8, all with 0.5999938962981048.
            style.SetReadBorder(BorderType.BottomBorder, "medium", ColorType.Theme, 8, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "medium", ColorType.Theme, 8, 0.5999938962981048);

            style.SetReadBorder(BorderType.LeftBorder, "medium", ColorType.Theme, 8, 0.5999938962981048);

            style.SetReadBorder(BorderType.RightBorder, "medium", ColorType.Theme, 8, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 8, 0.3999755851924192);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 8, 0.3999755851924192);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 8, 0.3999755851924192);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 8, 0.3999755851924192);

            // The stripe Style bound to FirstRowStripe also gets a thin DiagonalDown entry, as in
            // Medium12.
            style.SetReadBorder(BorderType.DiagonalDown, "thin", ColorType.Theme, 8, 0.3999755851924192);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 8, -0.249977111117893);

            style.SetReadBorder(BorderType.RightBorder, "medium", ColorType.Theme, 8, -0.249977111117893);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            // The header row font stays on theme 0 while its fill below moves to theme 8 at 0.0.
            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 8, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 8, 0.0);


            style.SetReadBorder(BorderType.LeftBorder, "medium", ColorType.Theme, 8, -0.249977111117893);




            // Slot 11 only sets a theme 1 font color and is bound to WholeTable.
            style = new Style(sheets);
            styles[num++] = style;
            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);





            // The element types and their Add order are the same as in Medium12, so only the name
            // and theme index separate the two styles.
            TableStyle pivotTableStyleMedium = new TableStyle(sheets.TableStyles, "PivotStyleMedium13");
            pivotTableStyleMedium.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            pivotTableStyleMedium.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            pivotTableStyleMedium.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return pivotTableStyleMedium;
        }


        /// <summary>
        /// Produces "PivotStyleMedium14", the same twelve-slot layout as Medium12 and Medium13 with
        /// theme index 9 for every fill and border. Font colors keep theme 1, and theme 0 for the
        /// header row.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium14(WorksheetCollection sheets)
        {

            Style style = null;
            // Twelve slots; an extra block here would overflow the array on styles[num++].
            Style[] styles = new Style[12];
            int num = 0;
            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            // Theme 9 with 0.7999816888943144, repeated in the fills of slots 1 and 3.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 9, 0.7999816888943144);



            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 9, 0.7999816888943144);



            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;



            style.SetColor(BackgroundType.Solid, ColorType.Theme, 9, 0.7999816888943144);


            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 9, 0.7999816888943144);



            style = new Style(sheets);
            styles[num++] = style;

            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 9, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 9, 0.7999816888943144);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;



            style.SetColor(BackgroundType.Solid, ColorType.Theme, 9, 0.5999938962981048);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 9, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            // Four medium borders for slot 6, bound to FirstSubtotalColumn, in theme 9 with
            // 0.5999938962981048.
            style.SetReadBorder(BorderType.BottomBorder, "medium", ColorType.Theme, 9, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "medium", ColorType.Theme, 9, 0.5999938962981048);

            style.SetReadBorder(BorderType.LeftBorder, "medium", ColorType.Theme, 9, 0.5999938962981048);

            style.SetReadBorder(BorderType.RightBorder, "medium", ColorType.Theme, 9, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 9, 0.3999755851924192);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 9, 0.3999755851924192);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 9, 0.3999755851924192);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 9, 0.3999755851924192);

            style.SetReadBorder(BorderType.DiagonalDown, "thin", ColorType.Theme, 9, 0.3999755851924192);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            // Slot 9's left border is thin and its right border medium, both theme 9 with
            // -0.249977111117893.
            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 9, -0.249977111117893);

            style.SetReadBorder(BorderType.RightBorder, "medium", ColorType.Theme, 9, -0.249977111117893);



            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            // The header fill uses theme 9 with 0.0 on both color keys.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 9, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 9, 0.0);


            style.SetReadBorder(BorderType.LeftBorder, "medium", ColorType.Theme, 9, -0.249977111117893);




            style = new Style(sheets);
            styles[num++] = style;
            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);





            // The Add order again maps styles[11] to WholeTable and styles[0] to PageFieldValues.
            TableStyle pivotTableStyleMedium = new TableStyle(sheets.TableStyles, "PivotStyleMedium14");
            pivotTableStyleMedium.Add(TableStyleElementType.WholeTable, 1, styles[11]);
            pivotTableStyleMedium.Add(TableStyleElementType.HeaderRow, 1, styles[10]);
            pivotTableStyleMedium.Add(TableStyleElementType.GrandTotalRow, 1, styles[9]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowStripe, 1, styles[8]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstColumnStripe, 1, styles[7]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[6]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[5]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[4]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowSubheading, 1, styles[3]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondRowSubheading, 1, styles[2]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return pivotTableStyleMedium;
        }


        /// <summary>
        /// Builds "PivotStyleMedium15" from thirteen slots. Fills and borders come from theme
        /// indexes 0 and 1, and most fonts use theme 1. The extra slot feeds ThirdRowSubheading,
        /// which the twelve-slot styles above do not add.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium15(WorksheetCollection sheets)
        {

            Style style = null;
            // Thirteen slots to match thirteen creation blocks and thirteen Add calls; num ends at
            // 13.
            Style[] styles = new Style[13];
            int num = 0;
            // Slot 0, bound to PageFieldValues, has no fill. It only draws thin left and right
            // borders in theme 1 with 0.0.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 1, 0.0);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 1, 0.0);



            // Slot 1, bound to PageFieldLabels, is identical to slot 0.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 1, 0.0);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 1, 0.0);



            // Slot 2, bound to ThirdRowSubheading, is a bold theme 1 font with 0.0.
            style = new Style(sheets);
            styles[num++] = style;

            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            // Slot 3, bound to SecondRowSubheading, uses 0.499984740745262 for the font. The bold
            // fonts in slots 2 to 5 alternate between 0.0 and this value.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.499984740745262);

            // Slot 6, bound to FirstSubtotalRow, adds a single thin right border in theme 0 with
            // -0.249977111117893.
            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 0, -0.249977111117893);



            // Slot 7, bound to FirstSubtotalColumn, fills with theme 0 at -0.249977111117893. It
            // draws bottom, top and left borders at -0.3499862666707358 and leaves the right side
            // unset.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 0, -0.249977111117893);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 0, -0.249977111117893);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 0, -0.3499862666707358);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 0, -0.3499862666707358);

            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 0, -0.3499862666707358);



            // Slot 8, bound to FirstColumnStripe, combines a theme 0 fill at -0.1499984740745262
            // with thin top and bottom borders.
            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 0, -0.1499984740745262);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 0, -0.1499984740745262);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 0, -0.249977111117893);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 0, -0.249977111117893);



            // Slot 9, bound to FirstRowStripe, uses the same fill as slot 8 but with thin left and
            // right borders.
            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 0, -0.1499984740745262);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 0, -0.1499984740745262);


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 0, -0.249977111117893);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 0, -0.249977111117893);



            // Slot 10, bound to GrandTotalRow, swaps the roles of the two themes: the font uses
            // theme 0 and the fill uses theme 1 at 0.0.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 1, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 1, 0.0);


            // The two-argument overload passes "none" with no color. It is applied to bottom, top
            // and BorderType.HorizontalDown.
            style.SetReadBorder(BorderType.BottomBorder, "none");

            style.SetReadBorder(BorderType.TopBorder, "none");

            style.SetReadBorder(BorderType.HorizontalDown, "none");



            // Slot 11, bound to HeaderRow, repeats slot 10 exactly, so the header and grand total
            // rows look alike.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 1, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.BottomBorder, "none");

            style.SetReadBorder(BorderType.TopBorder, "none");

            style.SetReadBorder(BorderType.HorizontalDown, "none");



            // Slot 12, built last and bound to WholeTable, is the only slot with a fill at
            // -0.0499893185216834. Its font uses theme 1.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 0, -0.0499893185216834);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 0, -0.0499893185216834);


            // Bottom, top and HorizontalDown borders all get thin lines in theme 0 with
            // -0.1499984740745262.
            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 0, -0.1499984740745262);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 0, -0.1499984740745262);

            style.SetReadBorder(BorderType.HorizontalDown, "thin", ColorType.Theme, 0, -0.1499984740745262);




            // The Add sequence has thirteen entries. ThirdRowSubheading sits between
            // SecondRowSubheading and PageFieldLabels and takes styles[2].
            TableStyle pivotTableStyleMedium = new TableStyle(sheets.TableStyles, "PivotStyleMedium15");
            // With num at 13, styles[12] is the block created last, so it goes to WholeTable and
            // the reverse order holds down to styles[0].
            pivotTableStyleMedium.Add(TableStyleElementType.WholeTable, 1, styles[12]);
            pivotTableStyleMedium.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
            pivotTableStyleMedium.Add(TableStyleElementType.GrandTotalRow, 1, styles[10]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowStripe, 1, styles[9]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[7]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowSubheading, 1, styles[4]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondRowSubheading, 1, styles[3]);
            pivotTableStyleMedium.Add(TableStyleElementType.ThirdRowSubheading, 1, styles[2]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return pivotTableStyleMedium;
        }


        /// <summary>
        /// Builds "PivotStyleMedium16" with the same thirteen-slot layout as Medium15. Slots 0 to 5
        /// and 10 to 11 repeat Medium15, while slots 6 to 9 and 12 take their fills and borders
        /// from theme index 4.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium16(WorksheetCollection sheets)
        {
            Style style = null;
            // Thirteen slots, one per creation block; the ThirdRowSubheading entry depends on
            // styles[2] being filled.
            Style[] styles = new Style[13];
            int num = 0;
            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 1, 0.0);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 1, 0.0);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 1, 0.0);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 1, 0.0);



            style = new Style(sheets);
            styles[num++] = style;

            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            // The SecondRowSubheading font uses theme 1 with 0.499984740745262, as in Medium15.
            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            // Slot 6's single thin right border uses theme 4 with 0.5999938962981048, where
            // Medium15 uses theme 0.
            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            // Slot 7's fill uses theme 4 at 0.5999938962981048. Its three borders below use
            // 0.3999755851924192, and the right side is left unset.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 4, 0.5999938962981048);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 4, 0.5999938962981048);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 4, 0.3999755851924192);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 4, 0.3999755851924192);

            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 4, 0.3999755851924192);



            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            // Slots 8 and 9 share a theme 4 fill at 0.7999816888943144 and differ only in which
            // sides get thin borders.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 4, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 4, 0.7999816888943144);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 4, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 4, 0.7999816888943144);


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            // Slot 10, bound to GrandTotalRow, keeps the theme 0 font on a theme 1 fill, identical
            // to Medium15.
            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 1, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.BottomBorder, "none");

            style.SetReadBorder(BorderType.TopBorder, "none");

            style.SetReadBorder(BorderType.HorizontalDown, "none");



            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 1, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.BottomBorder, "none");

            style.SetReadBorder(BorderType.TopBorder, "none");

            style.SetReadBorder(BorderType.HorizontalDown, "none");



            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            // Slot 12, bound to WholeTable, fills with theme 4 at 0.7999816888943144, the same
            // pair as the stripe slots 8 and 9.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 4, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 4, 0.7999816888943144);


            // Bottom, top and HorizontalDown borders use theme 4 with 0.5999938962981048.
            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 4, 0.5999938962981048);

            style.SetReadBorder(BorderType.HorizontalDown, "thin", ColorType.Theme, 4, 0.5999938962981048);




            // The container name and Add order match Medium15 apart from the number in the name.
            TableStyle pivotTableStyleMedium = new TableStyle(sheets.TableStyles, "PivotStyleMedium16");
            pivotTableStyleMedium.Add(TableStyleElementType.WholeTable, 1, styles[12]);
            pivotTableStyleMedium.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
            pivotTableStyleMedium.Add(TableStyleElementType.GrandTotalRow, 1, styles[10]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowStripe, 1, styles[9]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[7]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowSubheading, 1, styles[4]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondRowSubheading, 1, styles[3]);
            pivotTableStyleMedium.Add(TableStyleElementType.ThirdRowSubheading, 1, styles[2]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return pivotTableStyleMedium;
        }


        /// <summary>
        /// Builds "PivotStyleMedium17", identical in structure and values to Medium16 except that
        /// theme index 5 replaces theme index 4 in every fill and border. Fonts and the "none"
        /// border slots are unchanged.
        /// </summary>
        internal static TableStyle CreatePivotTableStyleMedium17(WorksheetCollection sheets)
        {

            Style style = null;
            // Thirteen slots, filled in the same order as Medium15 and Medium16.
            Style[] styles = new Style[13];
            int num = 0;
            style = new Style(sheets);
            styles[num++] = style;


            // Slot 0, bound to PageFieldValues, draws only thin left and right borders in theme 1
            // with 0.0.
            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 1, 0.0);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 1, 0.0);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 1, 0.0);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 1, 0.0);



            style = new Style(sheets);
            styles[num++] = style;

            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            // The SecondRowSubheading font again uses theme 1 with 0.499984740745262.
            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;

            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.499984740745262);

            style = new Style(sheets);
            styles[num++] = style;


            style.Font.IsBold = true;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            // Slot 6's thin right border uses theme 5 with 0.5999938962981048.
            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            // Slot 7's fill uses theme 5 at 0.5999938962981048; its borders below use
            // 0.3999755851924192 on bottom, top and left.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 5, 0.5999938962981048);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 5, 0.5999938962981048);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 5, 0.3999755851924192);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 5, 0.3999755851924192);

            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 5, 0.3999755851924192);



            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            // Slots 8 and 9 fill with theme 5 at 0.7999816888943144; slot 8 borders top and
            // bottom, slot 9 borders left and right.
            style.SetColor(BackgroundType.Solid, ColorType.Theme, 5, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 5, 0.7999816888943144);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 5, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 5, 0.7999816888943144);


            style.SetReadBorder(BorderType.LeftBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);

            style.SetReadBorder(BorderType.RightBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);



            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 1, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 1, 0.0);


            // The GrandTotalRow slot clears bottom, top and HorizontalDown with "none", as in the
            // other thirteen-slot methods.
            style.SetReadBorder(BorderType.BottomBorder, "none");

            style.SetReadBorder(BorderType.TopBorder, "none");

            style.SetReadBorder(BorderType.HorizontalDown, "none");



            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 0, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 1, 0.0);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 1, 0.0);


            style.SetReadBorder(BorderType.BottomBorder, "none");

            style.SetReadBorder(BorderType.TopBorder, "none");

            style.SetReadBorder(BorderType.HorizontalDown, "none");



            // Slot 12, bound to WholeTable, uses a theme 5 fill at 0.7999816888943144 and thin
            // theme 5 borders at 0.5999938962981048.
            style = new Style(sheets);
            styles[num++] = style;


            style.SetColor(FontKeyType.Color, ColorType.Theme, 1, 0.0);


            style.Pattern = BackgroundType.Solid;


            style.SetColor(BackgroundType.Solid, ColorType.Theme, 5, 0.7999816888943144);

            style.SetColor(BackgroundType.Pattern, ColorType.Theme, 5, 0.7999816888943144);


            style.SetReadBorder(BorderType.BottomBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);

            style.SetReadBorder(BorderType.TopBorder, "thin", ColorType.Theme, 5, 0.5999938962981048);

            style.SetReadBorder(BorderType.HorizontalDown, "thin", ColorType.Theme, 5, 0.5999938962981048);




            // The element order is the same as in Medium15 and Medium16, so styles[12] becomes
            // WholeTable and styles[0] becomes PageFieldValues.
            TableStyle pivotTableStyleMedium = new TableStyle(sheets.TableStyles, "PivotStyleMedium17");
            pivotTableStyleMedium.Add(TableStyleElementType.WholeTable, 1, styles[12]);
            pivotTableStyleMedium.Add(TableStyleElementType.HeaderRow, 1, styles[11]);
            pivotTableStyleMedium.Add(TableStyleElementType.GrandTotalRow, 1, styles[10]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowStripe, 1, styles[9]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstColumnStripe, 1, styles[8]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalColumn, 1, styles[7]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstSubtotalRow, 1, styles[6]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondSubtotalRow, 1, styles[5]);
            pivotTableStyleMedium.Add(TableStyleElementType.FirstRowSubheading, 1, styles[4]);
            pivotTableStyleMedium.Add(TableStyleElementType.SecondRowSubheading, 1, styles[3]);
            pivotTableStyleMedium.Add(TableStyleElementType.ThirdRowSubheading, 1, styles[2]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldLabels, 1, styles[1]);
            pivotTableStyleMedium.Add(TableStyleElementType.PageFieldValues, 1, styles[0]);
            return pivotTableStyleMedium;
        }
    }
}

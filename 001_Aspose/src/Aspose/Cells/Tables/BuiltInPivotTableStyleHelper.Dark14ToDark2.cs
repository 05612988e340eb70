/*
 * Builds seven built-in pivot table styles, PivotStyleDark14 through PivotStyleDark19 plus
 * PivotStyleDark2, each as a new TableStyle bound to the given worksheet collection. Every method
 * works in two steps. First it creates a run of Style objects one after another, storing each in a
 * local array through a running index before setting its font, fill and borders. Then it attaches
 * those array slots to named table elements, walking from the last slot back to slot zero. The
 * methods share no state, every color they set is a theme color, and Dark16 to Dark19 differ from
 * one another only in one theme index (4, 5, 6 or 7) and the style name.
 */
namespace Aspose.Cells.Tables;

partial class BuiltInPivotTableStyleHelper
{
    /// <summary>
    /// Produces PivotStyleDark14 from thirteen styles. Slot 12, the last one built, becomes
    /// WholeTable, and slot 0, the first one built, becomes PageFieldValues. So the position of
    /// each style block in the build sequence decides which element it decorates. The sheets
    /// argument is only passed to each Style and used for its TableStyles collection.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark14(WorksheetCollection sheets)
    {
        // Holds the style currently being configured. It is reassigned at the start of every
        // block, so each setter call affects only the most recently created style.
        Style style = null;
        // Sized to exactly the number of style blocks below. Adding a block without growing this
        // array makes the i++ store throw IndexOutOfRangeException. Removing a block leaves a null
        // slot that is still handed to TableStyle.Add.
        Style[] ColStyle = new Style[ 13 ];
        // Running slot index; after the last block it equals the array length, 13 here.
        int i =0;
        // Slot 0, attached as PageFieldValues. The Style is stored before it is configured. This
        // works because Style is a reference type (the null initializer above requires one), so
        // the array slot and the local refer to the same object.
        style = new Style(sheets);
        // Post-increment stores into the current slot and then advances, so slot numbers follow
        // the order of the new Style calls: the first block is slot 0, the second slot 1, and so
        // on.
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(4,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(5,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(0,"medium", ColorType.Theme, 1, 0.499984740745262);
        // Slot 1, PageFieldLabels, gets the same medium borders as slot 0 except that index 3
        // replaces index 4. Moving any setter above this line would change slot 0 instead.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(5,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(0,"medium", ColorType.Theme, 1, 0.499984740745262);
        // Slot 2, SecondRowSubheading: bold with a SetColor at index 0, and no fill or border.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        // Slot 3, FirstRowSubheading: slot 2's settings plus a solid fill, with SetColor indices 1
        // and 2 given the same theme 9 arguments, and one medium border.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 9, 0.5999938962981048);
        style.SetColor(  2, ColorType.Theme, 9, 0.5999938962981048);
        style.SetReadBorder( 0, "medium",  ColorType.Theme, 9, 0.79998168889431442);
        // Slot 4, ThirdColumnSubheading, and slot 5 below, SecondColumnSubheading, each carry the
        // same single medium border and nothing else.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"medium", ColorType.Theme, 9, 0.79998168889431442);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"medium", ColorType.Theme, 9, 0.79998168889431442);
        // Slot 6, FirstSubtotalRow: slot 3's font and fill settings without its border.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 9, 0.5999938962981048);
        style.SetColor(  2, ColorType.Theme, 9, 0.5999938962981048);
        // Slots 7 and 8, SecondColumnStripe and FirstColumnStripe, are set identically, so those
        // two stripes differ only in the element they are attached to.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 9, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 9, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 9, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 9, 0.39997558519241921);
        // Slot 9, SecondRowStripe: thin borders only, on indices 5 and 0 rather than the column
        // stripes' 3 and 4.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"thin", ColorType.Theme, 9, 0.5999938962981048);
        style.SetReadBorder(0,"thin", ColorType.Theme, 9, 0.5999938962981048);
        // Slot 10, GrandTotalRow, and slot 11, HeaderRow, get identical settings but remain
        // separate objects. Restyling only the header therefore means editing only the slot 11
        // block.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 1, 0.249977111117893);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 1, 0.249977111117893);
        // Slot 12, WholeTable, is the only style in this method that sets borders on four indices,
        // together with a font color and a solid fill.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 9, 0.79998168889431442);
        style.SetColor(  2, ColorType.Theme, 9, 0.79998168889431442);
        style.SetReadBorder(3,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(4,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(5,"medium", ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(0,"medium", ColorType.Theme, 1, 0.499984740745262);

        // The TableStyle receives the workbook's TableStyles collection and the built-in name. The
        // Add calls below run from the highest slot down, so slot order and element order are
        // mirror images. Every Add passes 1 as its second argument.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark14");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 12 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 11 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 10 ]);
        tableStyle.Add(TableStyleElementType.SecondRowStripe,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnStripe,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.SecondColumnStripe,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.SecondColumnSubheading,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.ThirdColumnSubheading,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 1 ]);
        // The final Add uses slot 0. Across the thirteen calls, each slot from 0 to 12 is
        // referenced exactly once.
        tableStyle.Add(TableStyleElementType.PageFieldValues,1, ColStyle[ 0 ]);
        return tableStyle;
    }

    /// <summary>
    /// Produces PivotStyleDark15 from eleven styles. Unlike Dark14, it attaches nothing to
    /// PageFieldValues but adds FirstSubtotalColumn, FirstColumnSubheading and FirstRowStripe. Its
    /// styles use theme indices 0, 1 and 4 only.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark15(WorksheetCollection sheets)
    {
        Style style = null;
        // Eleven slots for eleven blocks; the same array-sizing rule applies as in Dark14.
        Style[] ColStyle = new Style[ 11 ];
        int i =0;
        // Slots 0 and 1, PageFieldLabels and SecondRowSubheading, hold only bold text and a theme
        // 0 SetColor at index 0.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 2, FirstRowSubheading: bold, a solid theme 1 fill, and one thin theme 4 border.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.499984740745262);
        style.SetColor(  2, ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.79998168889431442);
        // Slot 3, FirstColumnSubheading: one thin border and nothing else, with a negative final
        // argument, unlike slot 2's border.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(0,"thin",  ColorType.Theme, 0, -0.34998626667073579);
        // Slot 4, FirstSubtotalRow: bold only, the same as slots 0 and 1.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 5, FirstSubtotalColumn: slot 2's fill with thin borders on indices 3, 4, 5 and 0,
        // and no bold.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.499984740745262);
        style.SetColor(  2, ColorType.Theme, 1, 0.499984740745262);
        style.SetReadBorder(3,"thin", ColorType.Theme, 0, -0.34998626667073579);
        style.SetReadBorder(4,"thin", ColorType.Theme, 0, -0.34998626667073579);
        style.SetReadBorder(5,"thin", ColorType.Theme, 0, -0.34998626667073579);
        style.SetReadBorder(0,"thin", ColorType.Theme, 0, -0.34998626667073579);
        // Slot 6, FirstColumnStripe, takes border indices 3 and 4, and slot 7 below,
        // FirstRowStripe, takes 5 and 0. Together the two stripes split the four indices that slot
        // 5 sets, though slot 6 uses a different final argument.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 0, -0.249977111117893);
        style.SetReadBorder(4,"thin", ColorType.Theme, 0, -0.249977111117893);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"thin", ColorType.Theme, 0, -0.34998626667073579);
        style.SetReadBorder(0,"thin", ColorType.Theme, 0, -0.34998626667073579);
        // Slots 8 and 9, GrandTotalRow and HeaderRow, are built identically as separate objects:
        // bold over a theme 1 fill with a final argument of 0.0.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        // Slot 10, WholeTable: SetColor indices 0, 1 and 2 all receive theme 0 with negative final
        // arguments. It has no bold and no borders.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 0, -0.14999847407452621);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 0, -0.44999542222357859);
        style.SetColor(  2, ColorType.Theme, 0, -0.44999542222357859);

        // Attaches slots 10 down to 0 in descending order. With eleven slots and eleven Add calls,
        // each slot is used once.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark15");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 10 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.FirstRowStripe,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnStripe,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalColumn,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 1 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 0 ]);
        return tableStyle;
    }

    /// <summary>
    /// Produces PivotStyleDark16 with the same eleven-slot layout and element mapping as Dark15,
    /// but its fills and borders use theme index 4. Dark17, Dark18 and Dark19 repeat this method
    /// line for line with theme indices 5, 6 and 7, so keeping the four consistent means editing
    /// each one.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark16(WorksheetCollection sheets)
    {
        Style style = null;
        // Eleven slots, matching the eleven blocks and the eleven Add calls below.
        Style[] ColStyle = new Style[ 11 ];
        int i =0;
        // Slots 0 and 1, PageFieldLabels and SecondRowSubheading: bold with a theme 0 SetColor at
        // index 0.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 2, FirstRowSubheading: bold over a solid theme 4 fill with a negative final
        // argument. Slot 5 repeats the same fill arguments.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 4, -0.249977111117893);
        // Slot 3, FirstColumnSubheading: a single thin border at index 0.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.39997558519241921);
        // Slot 4, FirstSubtotalRow: bold only.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 5, FirstSubtotalColumn: slot 2's fill plus thin borders at indices 3, 4, 5 and 0,
        // all with the same color arguments.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 4, -0.249977111117893);
        style.SetReadBorder(3,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style.SetReadBorder(5,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.39997558519241921);
        // Slots 6 and 7, FirstColumnStripe and FirstRowStripe, take indices 3 and 4 and indices 5
        // and 0 respectively. Each uses exactly slot 5's border arguments.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.39997558519241921);
        // Slots 8 and 9, GrandTotalRow and HeaderRow, are identical: bold over a theme 1 solid
        // fill.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        // Slot 10, WholeTable: a solid theme 4 fill, with SetColor index 0 given theme 4 and a
        // positive final argument.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 4, 0.79998168889431442);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, 0.0);
        style.SetColor(  2, ColorType.Theme, 4, 0.0);

        // Same descending mapping as Dark15: slot 10 becomes WholeTable and slot 0 becomes
        // PageFieldLabels.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark16");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 10 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.FirstRowStripe,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnStripe,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalColumn,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 1 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 0 ]);
        return tableStyle;
    }

    /// <summary>
    /// Produces PivotStyleDark17: Dark16's layout with theme index 5 in place of 4 in every fill,
    /// border and index 0 color that Dark16 gives theme 4.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark17(WorksheetCollection sheets)
    {
        Style style = null;
        Style[] ColStyle = new Style[ 11 ];
        int i =0;
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 2, FirstRowSubheading: bold over a theme 5 fill that slot 5 below repeats.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 5, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 5, -0.249977111117893);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(0,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 5, FirstSubtotalColumn: four thin theme 5 borders, which the two stripe slots that
        // follow split between them.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 5, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 5, -0.249977111117893);
        style.SetReadBorder(3,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style.SetReadBorder(5,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 5, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        // Slot 10, WholeTable: solid theme 5 fill, with a positive final argument for SetColor
        // index 0.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 5, 0.79998168889431442);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 5, 0.0);
        style.SetColor(  2, ColorType.Theme, 5, 0.0);

        // The slot-to-element mapping is the same as in Dark15 and Dark16.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark17");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 10 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.FirstRowStripe,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnStripe,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalColumn,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 1 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 0 ]);
        return tableStyle;
    }

    /// <summary>
    /// Produces PivotStyleDark18: Dark16's layout with theme index 6 in place of 4.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark18(WorksheetCollection sheets)
    {
        Style style = null;
        Style[] ColStyle = new Style[ 11 ];
        int i =0;
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 2, FirstRowSubheading: bold over a theme 6 fill that slot 5 repeats.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 6, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 6, -0.249977111117893);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(0,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 5, FirstSubtotalColumn: four thin theme 6 borders, split between slots 6 and 7
        // below.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 6, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 6, -0.249977111117893);
        style.SetReadBorder(3,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style.SetReadBorder(5,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 6, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        // Slot 10, WholeTable: solid theme 6 fill.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 6, 0.79998168889431442);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 6, 0.0);
        style.SetColor(  2, ColorType.Theme, 6, 0.0);

        // Descending mapping again: slot 10 goes to WholeTable and slot 0 to PageFieldLabels.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark18");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 10 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.FirstRowStripe,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnStripe,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalColumn,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 1 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 0 ]);
        return tableStyle;
    }

    /// <summary>
    /// Produces PivotStyleDark19: Dark16's layout with theme index 7 in place of 4.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark19(WorksheetCollection sheets)
    {
        Style style = null;
        Style[] ColStyle = new Style[ 11 ];
        int i =0;
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 2, FirstRowSubheading: bold over a theme 7 fill that slot 5 repeats.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 7, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 7, -0.249977111117893);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(0,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        // Slot 5, FirstSubtotalColumn: four thin theme 7 borders, split between slots 6 and 7
        // below.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 7, -0.249977111117893);
        style.SetColor(  2, ColorType.Theme, 7, -0.249977111117893);
        style.SetReadBorder(3,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style.SetReadBorder(5,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style.SetReadBorder(4,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(5,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 7, 0.39997558519241921);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 1, 0.0);
        style.SetColor(  2, ColorType.Theme, 1, 0.0);
        // Slot 10, WholeTable: solid theme 7 fill.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 7, 0.79998168889431442);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 7, 0.0);
        style.SetColor(  2, ColorType.Theme, 7, 0.0);

        // Same descending mapping as Dark15 through Dark18.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark19");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 10 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.FirstRowStripe,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnStripe,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalColumn,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstColumnSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 1 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 0 ]);
        return tableStyle;
    }

    /// <summary>
    /// Produces PivotStyleDark2 from ten styles. It is the only method here that passes border
    /// index 7, which slots 0, 1, 8 and 9 use. It maps stripes to SecondRowStripe and
    /// SecondColumnStripe instead of the first stripes.
    /// </summary>
    internal static TableStyle CreatePivotTableStyleDark2(WorksheetCollection sheets)
    {
        Style style = null;
        // Ten slots for ten blocks and ten Add calls.
        Style[] ColStyle = new Style[ 10 ];
        int i =0;
        // Slot 0, PageFieldValues, and slot 1, PageFieldLabels, share the same fill and index 7
        // border; only slot 1 is bold.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, -0.499984740745262);
        style.SetColor(  2, ColorType.Theme, 4, -0.499984740745262);
        style.SetReadBorder(7,"thin", ColorType.Theme, 4, -0.499984740745262);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, -0.499984740745262);
        style.SetColor(  2, ColorType.Theme, 4, -0.499984740745262);
        style.SetReadBorder(7,"thin", ColorType.Theme, 4, -0.499984740745262);
        // Slot 2, SecondRowSubheading: bold only.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        // Slot 3, FirstRowSubheading: bold over a theme 4 fill with thin borders at indices 5 and
        // 0.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, 0.79998168889431442);
        style.SetColor(  2, ColorType.Theme, 4, 0.79998168889431442);
        style.SetReadBorder(5,"thin", ColorType.Theme, 4, 0.39997558519241921);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.39997558519241921);
        // Slot 4, FirstSubtotalRow: bold with one thin border at index 0 and no fill.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.79998168889431442);
        // Slot 5, SecondColumnStripe, has borders only; slot 6 below, SecondRowStripe, has a fill
        // only.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetReadBorder(3,"thin", ColorType.Theme, 4, 0.79998168889431442);
        style.SetReadBorder(4,"thin", ColorType.Theme, 4, 0.79998168889431442);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, 0.39997558519241921);
        style.SetColor(  2, ColorType.Theme, 4, 0.39997558519241921);
        // Slot 7, GrandTotalRow, and slot 8, HeaderRow, share the same bold text and fill; only
        // slot 8 adds borders at indices 0 and 7.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, -0.499984740745262);
        style.SetColor(  2, ColorType.Theme, 4, -0.499984740745262);
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.Font.IsBold=true;
        style.SetColor(  0, ColorType.Theme, 0, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, -0.499984740745262);
        style.SetColor(  2, ColorType.Theme, 4, -0.499984740745262);
        // This index 0 border uses a final argument of 0.0, while the index 7 border below repeats
        // the fill's arguments.
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.0);
        style.SetReadBorder(7,"thin", ColorType.Theme, 4, -0.499984740745262);
        // Slot 9, WholeTable: a theme 4 fill plus an index 7 border.
        style = new Style(sheets);
        ColStyle[ i++ ]  = style;
        style.SetColor(  0, ColorType.Theme, 1, 0.0);
        style.Pattern=BackgroundType.Solid;
        style.SetColor(  1, ColorType.Theme, 4, 0.5999938962981048);
        style.SetColor(  2, ColorType.Theme, 4, 0.5999938962981048);
        style.SetReadBorder(7,"thin", ColorType.Theme, 4, 0.79998168889431442);

        // Descending mapping again: slot 9 goes to WholeTable and slot 0 to PageFieldValues, each
        // slot used once.
        TableStyle tableStyle = new TableStyle( sheets.TableStyles,"PivotStyleDark2");
        tableStyle.Add(TableStyleElementType.WholeTable,1, ColStyle[ 9 ]);
        tableStyle.Add(TableStyleElementType.HeaderRow,1, ColStyle[ 8 ]);
        tableStyle.Add(TableStyleElementType.GrandTotalRow,1, ColStyle[ 7 ]);
        tableStyle.Add(TableStyleElementType.SecondRowStripe,1, ColStyle[ 6 ]);
        tableStyle.Add(TableStyleElementType.SecondColumnStripe,1, ColStyle[ 5 ]);
        tableStyle.Add(TableStyleElementType.FirstSubtotalRow,1, ColStyle[ 4 ]);
        tableStyle.Add(TableStyleElementType.FirstRowSubheading,1, ColStyle[ 3 ]);
        tableStyle.Add(TableStyleElementType.SecondRowSubheading,1, ColStyle[ 2 ]);
        tableStyle.Add(TableStyleElementType.PageFieldLabels,1, ColStyle[ 1 ]);
        tableStyle.Add(TableStyleElementType.PageFieldValues,1, ColStyle[ 0 ]);
        return tableStyle;
    }
}

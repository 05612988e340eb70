/*
 * Builds a set of table styles for a workbook's style collection. A wrapper is created over
 * wb.TableStyles, then ten Style objects are built one after another and registered on it: two by
 * TableStyleElementType through SetElementStyle, and eight by TableStyleElement2 through
 * SetStyleFor. Each Style is created against wb, has its font, pattern and colors set, and is
 * handed to the wrapper once complete. A single two-stop gradient is built midway and shared by
 * the four Hovered* entries at the end. The filled wrapper is returned, and nothing is kept
 * between calls.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
    /// <summary>
    /// wb supplies the TableStyles collection and HashF() for the wrapper, and it is also passed to
    /// every new Style. Each call makes a new wrapper, although every wrapper sits over the same
    /// wb.TableStyles.
    /// </summary>
    internal static TableStyleWrapper CreateTableStyle3(WorksheetCollection wb)
    {
        TableStyleWrapper tableStyles = new TableStyleWrapper(wb.TableStyles, "", wb.HashF());

        Style element;
        // Each element gets its own new Style rather than reusing the previous object, so settings
        // such as Pattern or IsBold made for one element never carry into the next.
        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.Theme, 1, 0.0);
        element.BackgroundColor = Color.White;
        // Indices 3, 4, 5 and 0 all receive the same theme entry and the same negative trailing
        // value through the "BorderColor" overload. The unnamed overload on index 0 above is a
        // separate call.
        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.Theme, 0, -0.499984740745262);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.Theme, 0, -0.499984740745262);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.Theme, 0, -0.499984740745262);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.Theme, 0, -0.499984740745262);
        // Both the whole-table and header-row entries are registered with 1 as the second
        // argument.
        tableStyles.SetElementStyle(TableStyleElementType.WholeTable, 1, element);


        element = new Style(wb);
        element.Font.IsBold = true;
        element.ReplaceBordersThemeColor(0, ColorType.Theme, 1, 0.0);
        // The header row's trailing value, -0.3499862666707358, differs from the whole table's
        // -0.499984740745262. The two entries therefore differ in this value as well as in IsBold.
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.Theme, 0, -0.3499862666707358);
        tableStyles.SetElementStyle(TableStyleElementType.HeaderRow, 1, element);

        element = new Style(wb);
        // ToArgb packs alpha, red, green and blue into one int. For example, (255, 0, 0, 0) is
        // opaque black, 0xFF000000, and (255, 204, 204, 204) below is 0xFFCCCCCC.
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        element.Pattern = BackgroundType.Solid;
        element.ReplaceBordersThemeColor(1, ColorType.Theme, 0, 0.0);
        element.ReplaceBordersThemeColor(2, ColorType.Theme, 0, 0.0);

        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.UnselectedItemWithData, element);

        element = new Style(wb);
        // The no-data entries use grey (130, 130, 130) at index 0 where the with-data entries use
        // black. The unselected no-data entry also uses a lighter grey, 224, for indices 3, 4, 5
        // and 0 than the unselected with-data entry, which uses 204.
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
        element.Pattern = BackgroundType.Solid;
        element.ReplaceBordersThemeColor(1, ColorType.Theme, 0, 0.0);
        element.ReplaceBordersThemeColor(2, ColorType.Theme, 0, 0.0);

        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.UnselectedItemWithNoData, element);

        // The selected entries differ from the unselected ones at indices 1 and 2 by a negative
        // trailing value: about -0.25 with data and -0.15 without data, where the unselected
        // entries pass 0.0.
        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        element.Pattern = BackgroundType.Solid;

        element.ReplaceBordersThemeColor(1, ColorType.Theme, 0, -0.249977111117893);
        element.ReplaceBordersThemeColor(2, ColorType.Theme, 0, -0.249977111117893);

        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        // The selected with-data entry uses a darker grey, 153, than the 204 of the unselected
        // with-data entry.
        tableStyles.SetStyleFor(TableStyleElement2.SelectedItemWithData, element);

        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
        element.Pattern = BackgroundType.Solid;
        element.ReplaceBordersThemeColor(1, ColorType.Theme, 0, -0.1499984740745262);
        element.ReplaceBordersThemeColor(2, ColorType.Theme, 0, -0.1499984740745262);

        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.SelectedItemWithNoData, element);




        // The gradient is built once, before any hovered style, and passed to all four of them.
        // Edits to its angle or stops therefore change all four entries.
        GradientData ivColors = new GradientData();

        ivColors.Angle = 90;
        // StopPositions and StopColors are parallel arrays of equal length: StopPositions[i] is
        // paired with StopColors[i], so resizing one means resizing the other.
        ivColors.StopPositions = new double[2];
        ivColors.StopColors = new CellColor2[2];

        // The two stops sit at 0.0 and 1.0, spanning the whole gradient from the yellow (248, 225,
        // 98) at the start to the pale (252, 247, 224) at the end.
        ivColors.StopPositions[0] = 0.0;
        CellColor2 gridColor = new CellColor2(false);

        gridColor.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
        ivColors.StopColors[0] = gridColor;

        ivColors.StopPositions[1] = 1.0;

        gridColor = new CellColor2(false);
        gridColor.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
        ivColors.StopColors[1] = gridColor;

        // From here on no Pattern is set; these styles call GradientData.ApplyTo instead of
        // setting Pattern to Solid as the item styles above do.
        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);

        // ApplyTo is called after the index 0 color and before the border colors, the same order
        // in all four hovered blocks.
        GradientData.ApplyTo(ivColors, element);
        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithData, element);

        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(ivColors, element);
        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithData, element);

        // All four hovered styles are built the same way, with black at index 0, the shared
        // gradient and 153 grey at indices 3, 4, 5 and 0. Only the TableStyleElement2 key passed
        // to SetStyleFor differs, so changing one hovered entry alone means editing just its
        // block.
        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(ivColors, element);
        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithNoData, element);
        element = new Style(wb);
        element.ReplaceBordersThemeColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(ivColors, element);
        element.ReplaceBordersThemeColor(3, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(4, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(5, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        element.ReplaceBordersThemeColor(0, "BorderColor", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyles.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithNoData, element);
        // By this point the wrapper holds two entries set through SetElementStyle and eight set
        // through SetStyleFor.
        return tableStyles;
    }
}

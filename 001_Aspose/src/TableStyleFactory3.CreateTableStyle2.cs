/*
 * Builds one table style for a worksheet collection and returns it. It creates a TableStyleWrapper
 * on the collection's TableStyles, then fills it with a series of Style objects, each newly
 * created from the same collection. Each style is configured through chyq calls plus font,
 * background, pattern or gradient settings, and is attached to one element. The whole-table and
 * header-row styles go through SetElementStyle; the eight selected, unselected and hovered states,
 * with and without data, go through SetStyleFor. The four hovered states share one two-stop
 * GradientData, built just before them, and are configured identically.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
    internal static TableStyleWrapper CreateTableStyle2(WorksheetCollection c)
    {
        TableStyleWrapper tableStyle = new TableStyleWrapper(c.TableStyles, StringTable.xjd(-300969386), c.cjfx());
        Style style = null;

        // Each element starts from a new Style, so no setting made for an earlier element is
        // present in this one; the same pattern repeats for every block below.
        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.Theme, 1, 0.0);
        style.BackgroundColor = Color.White;
        // Indexes 3, 4, 5 and 0 are set in turn through the overload that takes a string, and that
        // string is the same in all of them; index 0 was also set on the line above through the
        // overload without a string.
        style.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
        // The header-row style below differs from this one only in the bold font and in having no
        // background color or index 3 to 5 settings.
        tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, style);

        style = new Aspose.Cells.Style(c);
        style.Font.IsBold = true;
        style.chyq(0, ColorType.Theme, 1, 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 9, 0.0);
        tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, style);

        style = new Aspose.Cells.Style(c);

        // ToArgb packs the four channels into one signed int with alpha in the top byte, so opaque
        // black becomes 0xFF000000; every RGB value in this method uses alpha 255.
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        style.Pattern = BackgroundType.Solid;
        style.chyq(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
        style.chyq(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);

        // As a worked value, (255, 204, 204, 204) packs to 0xFFCCCCCC, which as a signed int is
        // -3355444.
        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.UnselectedItemWithData, style);

        style = new Aspose.Cells.Style(c);

        // Apart from these two colors, this no-data state is built exactly like the with-data
        // state above: index 0 is 130 gray instead of black, and the index 3 to 0 group uses 224
        // gray instead of 204.
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
        style.Pattern = BackgroundType.Solid;
        style.chyq(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);
        style.chyq(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0.0);

        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.UnselectedItemWithNoData, style);

        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        style.Pattern = BackgroundType.Solid;
        // Indexes 1 and 2 take theme color 9 with a nonzero fourth argument here and in the
        // no-data state below (about 0.6 here, about 0.8 there); every other chyq call in the
        // method passes 0.0.
        style.chyq(1, ColorType.Theme, 9, 0.5999938962981048);
        style.chyq(2, ColorType.Theme, 9, 0.5999938962981048);
        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.SelectedItemWithData, style);

        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0.0);
        style.Pattern = BackgroundType.Solid;
        style.chyq(1, ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(2, ColorType.Theme, 9, 0.7999816888943144);
        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.SelectedItemWithNoData, style);

        // Both arrays have exactly two slots, filled below at index 0 and index 1; stop positions
        // run from 0.0 to 1.0.
        GradientData gradient = new GradientData() { Angle = 90, StopPositions = new double[2], StopColors = new CellColor2[2] };

        gradient.StopPositions[0] = 0.0;
        CellColor2 color = new CellColor2(false);
        color.SetColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
        gradient.StopColors[0] = color;

        gradient.StopPositions[1] = 1.0;
        // A new CellColor2 is needed for the second stop. Calling SetColor on the first instance
        // again would leave both array slots pointing at one object, and both stops would then
        // carry the second color.
        color = new CellColor2(false);
        color.SetColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
        gradient.StopColors[1] = color;

        // The hovered states use the gradient in place of the solid Pattern of the earlier states;
        // each one still sets index 0 to black.
        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(gradient, style);

        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithData, style);

        // This block and the two after it repeat the previous block exactly, so that all four
        // hovered states look the same; each passes the same shared gradient object to ApplyTo.
        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(gradient, style);

        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithData, style);

        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(gradient, style);

        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.HoveredUnselectedItemWithNoData, style);

        style = new Aspose.Cells.Style(c);
        style.chyq(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0.0);
        GradientData.ApplyTo(gradient, style);

        style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        tableStyle.SetStyleFor(TableStyleElement2.HoveredSelectedItemWithNoData, style);

        // The returned wrapper holds the two element styles and the eight SetStyleFor entries set
        // above.
        return tableStyle;
    }
}

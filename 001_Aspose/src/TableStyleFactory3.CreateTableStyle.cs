/*
 * Builds one table style for the workbook behind the given worksheet collection and returns it. A
 * TableStyleWrapper is created from c.TableStyles, a name taken from StringTable and a value from
 * c.cjfx(). Then a fresh Style is filled for each element and attached to the wrapper. WholeTable
 * and HeaderRow are set with SetElementStyle, and the eight TableStyleElement2 values 0 to 7 with
 * SetStyleFor. Values 4 to 7 reuse one gradient definition built partway through. Nothing outside
 * the method's locals is touched apart from what the called constructors and setters do with c.
 */
#nullable disable
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
  /// <summary>
  /// Each call builds a new wrapper and new Style objects, so two calls give two independent
  /// results. Nothing is cached here.
  /// </summary>
  internal static TableStyleWrapper CreateTableStyle(WorksheetCollection c)
  {
    // The name comes from StringTable.xjd with a fixed key. Every later chyq call that takes a
    // string uses the single key -301361009 instead.
    TableStyleWrapper tableStyle = new TableStyleWrapper(c.TableStyles, StringTable.xjd(-300969442), c.cjfx());
    // The Style is built against the same collection c. The calls pass 0 with theme index 1, and
    // the keyed calls use indexes 3, 4, 5 and 0 with theme index 6, each with a zero last
    // argument.
    Style style1 = new Style(c);
    style1.chyq(0, ColorType.Theme, 1, 0.0);
    style1.BackgroundColor = Color.White;
    style1.chyq(3, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
    style1.chyq(4, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
    style1.chyq(5, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
    style1.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
    // The whole-table element and the header row are the two elements set through SetElementStyle,
    // each with 1 as the second argument.
    tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, style1);
    Style style2 = new Style(c);
    // The header differs from the whole-table style by bold font and by the lack of an explicit
    // BackgroundColor and keyed calls 3 to 5. It keeps only the index 0 calls.
    style2.Font.IsBold = true;
    style2.chyq(0, ColorType.Theme, 1, 0.0);
    style2.chyq(0, StringTable.xjd(-301361009), ColorType.Theme, 6, 0.0);
    tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, style2);
    Style style3 = new Style(c);
    // Color.FromArgb(255, 0, 0, 0).ToArgb() packs alpha, red, green and blue into one int. Here
    // that is opaque black, and the later (255, 255, 255, 255) is opaque white.
    style3.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
    style3.Pattern = BackgroundType.Solid;
    style3.chyq(1, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue).ToArgb(), 0.0);
    style3.chyq(2, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue).ToArgb(), 0.0);
    style3.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    style3.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    style3.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    style3.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    // Elements 0 and 2 follow the same pattern: a solid pattern, white on indexes 1 and 2, and a
    // grey on keyed indexes 3, 4, 5 and 0. Element 0 uses 204 grey and element 2 uses 224 grey,
    // and their index 0 colours differ too (0 vs 130).
    tableStyle.SetStyleFor((TableStyleElement2) 0, style3);
    Style style4 = new Style(c);
    style4.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 130, 130, 130).ToArgb(), 0.0);
    style4.Pattern = BackgroundType.Solid;
    style4.chyq(1, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue).ToArgb(), 0.0);
    style4.chyq(2, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue, (int) byte.MaxValue).ToArgb(), 0.0);
    style4.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 224 /*0xE0*/, 224 /*0xE0*/, 224 /*0xE0*/).ToArgb(), 0.0);
    style4.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 224 /*0xE0*/, 224 /*0xE0*/, 224 /*0xE0*/).ToArgb(), 0.0);
    style4.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 224 /*0xE0*/, 224 /*0xE0*/, 224 /*0xE0*/).ToArgb(), 0.0);
    style4.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 224 /*0xE0*/, 224 /*0xE0*/, 224 /*0xE0*/).ToArgb(), 0.0);
    tableStyle.SetStyleFor((TableStyleElement2) 2, style4);
    Style style5 = new Style(c);
    style5.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
    style5.Pattern = BackgroundType.Solid;
    // Unlike elements 0 and 2, indexes 1 and 2 here use theme colour 6 with the fractional last
    // argument 0.5999938962981048. The keyed entries use grey 153.
    style5.chyq(1, ColorType.Theme, 6, 0.5999938962981048);
    style5.chyq(2, ColorType.Theme, 6, 0.5999938962981048);
    style5.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style5.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style5.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style5.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    // The casts mean the element is chosen by its numeric value, so reordering the
    // TableStyleElement2 values would attach these styles to different elements.
    tableStyle.SetStyleFor((TableStyleElement2) 1, style5);
    Style style6 = new Style(c);
    style6.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 130, 130, 130).ToArgb(), 0.0);
    style6.Pattern = BackgroundType.Solid;
    // Element 3 mirrors element 1 but passes 0.7999816888943144 with theme colour 6, and it uses
    // 130 grey at index 0 and 204 grey on the keyed entries.
    style6.chyq(1, ColorType.Theme, 6, 0.7999816888943144);
    style6.chyq(2, ColorType.Theme, 6, 0.7999816888943144);
    style6.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    style6.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    style6.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    style6.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 204 /*0xCC*/, 204 /*0xCC*/, 204 /*0xCC*/).ToArgb(), 0.0);
    tableStyle.SetStyleFor((TableStyleElement2) 3, style6);
    // One GradientData instance serves elements 4 to 7. Its two-element arrays must be filled at
    // positions 0 and 1 before the first ApplyTo call below.
    GradientData gradient = new GradientData()
    {
      Angle = 90,
      StopPositions = new double[2],
      StopColors = new CellColor2[2]
    };
    // The stops run from position 0.0 to 1.0. RGB (248, 225, 98) is at the start and (252, 247,
    // 224) at the end.
    gradient.StopPositions[0] = 0.0;
    // Each stop colour is a CellColor2 created with false and then given an RGB value through
    // SetColor.
    CellColor2 firstColor = new CellColor2(false);
    firstColor.SetColor(ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 248, 225, 98).ToArgb());
    gradient.StopColors[0] = firstColor;
    gradient.StopPositions[1] = 1.0;
    CellColor2 secondColor = new CellColor2(false);
    secondColor.SetColor(ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 252, 247, 224 /*0xE0*/).ToArgb());
    gradient.StopColors[1] = secondColor;
    Style style7 = new Style(c);
    style7.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
    // ApplyTo replaces the solid Pattern and fill calls used for elements 0 to 3. This style takes
    // black at index 0 and 153 grey on all four keyed entries.
    GradientData.ApplyTo(gradient, style7);
    style7.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style7.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style7.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style7.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    tableStyle.SetStyleFor((TableStyleElement2) 4, style7);
    // Elements 5, 6 and 7 repeat element 4's settings line for line, each on a new Style object.
    // Only the element number passed to SetStyleFor differs.
    Style style11 = new Style(c);
    style11.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
    // The same gradient object is handed to each ApplyTo call. Whether changing it later would
    // affect styles already built depends on ApplyTo keeping a reference or copying.
    GradientData.ApplyTo(gradient, style11);
    style11.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style11.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style11.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style11.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    tableStyle.SetStyleFor((TableStyleElement2) 5, style11);
    Style style15 = new Style(c);
    style15.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
    GradientData.ApplyTo(gradient, style15);
    style15.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style15.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style15.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style15.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    tableStyle.SetStyleFor((TableStyleElement2) 6, style15);
    Style style19 = new Style(c);
    style19.chyq(0, ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
    GradientData.ApplyTo(gradient, style19);
    style19.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style19.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style19.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    style19.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
    tableStyle.SetStyleFor((TableStyleElement2) 7, style19);
    // The wrapper is returned with ten element styles set: two through SetElementStyle and eight
    // through SetStyleFor.
    return tableStyle;
  }
}

/*
 * Builds two fixed table-style definitions for a worksheet collection. Each is a TableStyleWrapper
 * filled one element at a time with a freshly created Style. Both methods run the same sequence:
 * whole-table and header-row styles go through SetElementStyle, then first row, first column, last
 * column, total row and four pivot elements go through SetStyleFor. The methods differ only in the
 * theme index used for the whole-table, header-row, last-column and total-row colors, 8 in the
 * first and 9 in the second. The RGB elements and the gradient are identical in both. Neither
 * method keeps state between calls, so each call hands the caller a new wrapper.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed partial class TableStyleFactory3
{
    /// <summary>
    /// Creates the wrapper from the collection's TableStyles and its workbook, then fills it. c
    /// must be non-null because its members are read on the first line. The populated wrapper is
    /// returned.
    /// </summary>
    internal static TableStyleWrapper CreateAccent1Style(WorksheetCollection c)
    {
      // The style name comes from StringTable key -300969174, the same key that CreateAccent2Style
      // passes.
      TableStyleWrapper tableStyle = new TableStyleWrapper(c.TableStyles, StringTable.Get(-300969174), c.GetWorkbook());
      // Declared once and reassigned before each element, so this one variable holds each
      // element's Style in turn.
      Style styleElement;
      // Whole-table element: color slot 0 takes theme index 1, and the background is set to white
      // directly rather than through SetColor.
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.Theme, 1, 0.0);
      styleElement.BackgroundColor = System.Drawing.Color.White;
      // The five-argument SetColor overload, keyed by StringTable -301361009, sets slots 3, 4, 5
      // and 0, all at theme index 8. Every keyed call in this file uses that same key. Slot 0 is
      // therefore set twice in this element, once through each overload.
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      // Registered through SetElementStyle with TableStyleElementType and the extra argument 1.
      // The later elements go through SetStyleFor with TableStyleElement2 instead.
      tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, styleElement);
      // A new Style for each element keeps earlier settings, such as the white background just
      // assigned, from carrying into the header row. Reusing the same object would keep every
      // property already set on it.
      styleElement = new Style(c);
      // Header row: bold font, slot 0 at theme index 1, and only the keyed slot 0 at theme index
      // 8. Keyed slots 3 to 5 are left unset on this element.
      styleElement.Font.IsBold = true;
      styleElement.SetColor(0, ColorType.Theme, 1, 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, styleElement);
      styleElement = new Style(c);
      // First row uses fixed RGB values. FromArgb(255, 0, 0, 0).ToArgb() packs full alpha with
      // black into 0xFF000000, passed as the signed int -16777216. Every RGB color in this file
      // gives alpha 255 explicitly.
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      // Pattern is set to Solid before slots 1 and 2 receive their color. Every element in this
      // file that sets Pattern keeps this order.
      styleElement.Pattern = BackgroundType.Solid;
      // Gray 192,192,192 packs to 0xFFC0C0C0, passed as -4144960. The same value goes to slots 1,
      // 2, 3, 4, 5 and the keyed slot 0.
      styleElement.SetColor(1, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(2, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.FirstRow, styleElement);
      styleElement = new Style(c);
      // First column: slot 0 gets 149,149,149 (0xFF959595, -6974059), while every other slot gets
      // the lighter 223,223,223 (0xFFDFDFDF, -2105377).
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 149, 149, 149).ToArgb(), 0.0);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(2, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.FirstColumn, styleElement);
      styleElement = new Style(c);
      // Last column switches back to theme colors. Slot 0 uses theme index 0, and every other slot
      // uses theme index 8, the same index as the whole-table keyed slots.
      styleElement.SetColor(0, ColorType.Theme, 0, 0.0);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.Theme, 8, 0.0);
      styleElement.SetColor(2, ColorType.Theme, 8, 0.0);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 8, 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.LastColumn, styleElement);
      styleElement = new Style(c);
      // Total row uses theme index 8 throughout but changes the trailing argument:
      // -0.249977111117893 on slot 0 and 0.59999389629810485 on the rest. These are the only
      // non-zero trailing values in this method.
      styleElement.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.Theme, 8, 0.59999389629810485);
      styleElement.SetColor(2, ColorType.Theme, 8, 0.59999389629810485);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.Theme, 8, 0.59999389629810485);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.Theme, 8, 0.59999389629810485);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.Theme, 8, 0.59999389629810485);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 8, 0.59999389629810485);
      tableStyle.SetStyleFor(TableStyleElement2.TotalRow, styleElement);
      // One GradientData is built here and passed to ApplyTo for each of the four pivot elements
      // below. Its angle, stops and colors are all set before the first ApplyTo call, so all four
      // receive the same values.
      GradientData gradient = new GradientData();
      gradient.Angle = 90;
      // Two stop positions, 0.0 and 1.0, matching the two entries placed in StopColors.
      gradient.StopPositions = new double[2]{ 0.0, 1.0 };
      // The array initializer creates both CellColor2 objects. A bare new CellColor2[2] would hold
      // nulls, and the SetColor calls on StopColors[0] and [1] would throw NullReferenceException.
      gradient.StopColors = new CellColor2[2]
      {
        new CellColor2(false),
        new CellColor2(false)
      };
      // Stop colors are 248,225,98 (0xFFF8E162) for the first stop and 252,247,224 (0xFFFCF7E0)
      // for the second, set through CellColor2's two-argument SetColor.
      gradient.StopColors[0].SetColor(ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 248, 225, 98).ToArgb());
      gradient.StopColors[1].SetColor(ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 252, 247, 224).ToArgb());
      // Each of the four pivot elements follows the same steps. Slot 0 is set to black, the shared
      // gradient is applied, then slots 3, 4, 5 and the keyed slot 0 get 153,153,153 (0xFF999999,
      // -6710887). Only the target element differs.
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      // ApplyTo runs after the unkeyed slot 0 is set and before the keyed slots are set. This
      // element does not set Pattern or slots 1 and 2.
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // First of the four pivot elements given identical settings.
      tableStyle.SetStyleFor(TableStyleElement2.PivotFieldBorderBottomHeaderRowTopRegionBody, styleElement);
      // The second pivot element gets its own new Style rather than reusing the previous one. Only
      // the GradientData object is shared between them.
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // Second pivot element, with the same settings as the first.
      tableStyle.SetStyleFor(TableStyleElement2.PivotFieldBorderTopHeaderRowBottomRegionBody, styleElement);
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // Third pivot element, again with the same black, gradient and 153 gray values.
      tableStyle.SetStyleFor(TableStyleElement2.PivotRegionTopColumnFieldBottomRowField, styleElement);
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // Fourth and last pivot element, with the same settings as the previous three.
      tableStyle.SetStyleFor(TableStyleElement2.PivotRegionTopRowFieldBottomColumnField, styleElement);
      // The wrapper now has ten elements set: two through SetElementStyle and eight through
      // SetStyleFor.
      return tableStyle;
    }

    /// <summary>
    /// Runs the same sequence as CreateAccent1Style step for step, with theme index 9 replacing 8
    /// in the whole-table, header-row, last-column and total-row elements. The RGB elements and
    /// gradient are unchanged, so a change meant for both styles has to be made in both methods.
    /// </summary>
    internal static TableStyleWrapper CreateAccent2Style(WorksheetCollection c)
    {
      // Uses the same name key -300969174 as CreateAccent1Style.
      TableStyleWrapper tableStyle = new TableStyleWrapper(c.TableStyles, StringTable.Get(-300969174), c.GetWorkbook());
      Style styleElement;
      // Whole-table element: slot 0 at theme index 1 and a white background, as in the first
      // method.
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.Theme, 1, 0.0);
      styleElement.BackgroundColor = System.Drawing.Color.White;
      // The keyed slots 3, 4, 5 and 0 take theme index 9 here; this is the first point where the
      // two methods differ.
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      tableStyle.SetElementStyle(TableStyleElementType.WholeTable, 1, styleElement);
      styleElement = new Style(c);
      // Header row: bold, with slot 0 at theme index 1 and the keyed slot 0 at theme index 9.
      styleElement.Font.IsBold = true;
      styleElement.SetColor(0, ColorType.Theme, 1, 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      tableStyle.SetElementStyle(TableStyleElementType.HeaderRow, 1, styleElement);
      styleElement = new Style(c);
      // First row repeats the first method exactly: black slot 0 and gray 192 (-4144960) on every
      // other slot. It uses no theme index, so nothing here differs between the two styles.
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(2, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 192, 192, 192).ToArgb(), 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.FirstRow, styleElement);
      styleElement = new Style(c);
      // First column matches the first method: gray 149 on slot 0 and gray 223 everywhere else.
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 149, 149, 149).ToArgb(), 0.0);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(2, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 223, 223, 223).ToArgb(), 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.FirstColumn, styleElement);
      styleElement = new Style(c);
      // Last column: slot 0 at theme index 0, every other slot at theme index 9.
      styleElement.SetColor(0, ColorType.Theme, 0, 0.0);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.Theme, 9, 0.0);
      styleElement.SetColor(2, ColorType.Theme, 9, 0.0);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 9, 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.LastColumn, styleElement);
      styleElement = new Style(c);
      // Total row at theme index 9, with the same two trailing values as the first method:
      // -0.249977111117893 on slot 0 and 0.59999389629810485 elsewhere.
      styleElement.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
      styleElement.Pattern = BackgroundType.Solid;
      styleElement.SetColor(1, ColorType.Theme, 9, 0.59999389629810485);
      styleElement.SetColor(2, ColorType.Theme, 9, 0.59999389629810485);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.Theme, 9, 0.59999389629810485);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.Theme, 9, 0.59999389629810485);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.Theme, 9, 0.59999389629810485);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.Theme, 9, 0.59999389629810485);
      tableStyle.SetStyleFor(TableStyleElement2.TotalRow, styleElement);
      // A separate GradientData local built within this call, with the same angle, stops and
      // colors as the first method's. It is applied to the four pivot elements below.
      GradientData gradient = new GradientData();
      gradient.Angle = 90;
      gradient.StopPositions = new double[2]{ 0.0, 1.0 };
      gradient.StopColors = new CellColor2[2]
      {
        new CellColor2(false),
        new CellColor2(false)
      };
      gradient.StopColors[0].SetColor(ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 248, 225, 98).ToArgb());
      gradient.StopColors[1].SetColor(ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 252, 247, 224).ToArgb());
      // The pivot elements repeat the first method's pattern: black slot 0, then the gradient,
      // then gray 153 on slots 3, 4, 5 and the keyed slot 0.
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      tableStyle.SetStyleFor(TableStyleElement2.PivotFieldBorderBottomHeaderRowTopRegionBody, styleElement);
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // Second pivot element, identical to the one before it.
      tableStyle.SetStyleFor(TableStyleElement2.PivotFieldBorderTopHeaderRowBottomRegionBody, styleElement);
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // Third pivot element, identical again.
      tableStyle.SetStyleFor(TableStyleElement2.PivotRegionTopColumnFieldBottomRowField, styleElement);
      styleElement = new Style(c);
      styleElement.SetColor(0, ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 0, 0, 0).ToArgb(), 0.0);
      GradientData.ApplyTo(gradient, styleElement);
      styleElement.SetColor(3, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(4, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(5, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      styleElement.SetColor(0, StringTable.Get(-301361009), ColorType.RGB, System.Drawing.Color.FromArgb((int) byte.MaxValue, 153, 153, 153).ToArgb(), 0.0);
      // Fourth pivot element completes the same eight SetStyleFor calls as the first method.
      tableStyle.SetStyleFor(TableStyleElement2.PivotRegionTopRowFieldBottomColumnField, styleElement);
      // Returns a new wrapper holding the same ten elements as CreateAccent1Style, differing only
      // in the theme index noted above.
      return tableStyle;
    }
}

/// <summary>
/// Draws barcode content into a graphics tree. DrawBars lays out alternating bar and space widths
/// as rectangles, and ComputeModuleWidth picks a module width clamped to a millimetre range.
/// DrawText centres a label over a span and can put a background box behind it. The barColor field
/// supplies the paint for both bars and text.
/// </summary>
internal sealed class ChartRenderer
{
  private ColorValue9 barColor = ColorValue9.Black;
  public ChartRenderer()
  {
  }
  private float DrawBars(GraphicsPath2 path, BarcodeSequence sequence, float moduleWidth, float height, float x, float y)
  {
    // The matrix scales y by height and moves the origin to (x, y), so each rectangle drawn one
    // unit tall comes out height points tall.
    path.SetMatrix(new TransformMatrix4(1f, 0f, 0f, height, x, y));
    path.SetStrokePaint(new SolidFillBrush(barColor));
    double position;
    bool isBar = true;
    position = 0d;
    ClosedPath bar;
    foreach (double width in sequence.GetValues())
    {
      double scaledWidth = width * moduleWidth;
      // Widths alternate bar, space, bar and so on, starting with a bar. Only bars get a
      // rectangle, but every width advances position, so the return value is the total drawn
      // width.
      if (isBar)
      {
        bar = new ClosedPath();
        path.AddChild(bar);
        bar.AddRectangle(new System.Drawing.RectangleF((float)position, 0f, (float)scaledWidth, 1f));
        bar.SetClosed(true);
      }
      isBar = !isBar;
      position += scaledWidth;
    }
    return (float)position;
  }
  private float ComputeModuleWidth(float width, int characterCount, int minimumModules, double ratio)
  {
    // Example: 5 characters, 40 minimum modules and ratio 1 give max(70, 41) * 1.0 = 70 units. A
    // width of 100 then gives about 1.43 points, which lies inside the clamp range of about 0.54
    // to 3.54 points.
    double units = System.Math.Max((characterCount > 0 ? characterCount + 2 : 2) * 10, minimumModules + 1) * (0.7 + 0.3 * ratio);
    double pointsPerMillimeter = 2.83465;
    double minimum = 0.191 * pointsPerMillimeter;
    double maximum = 1.25 * pointsPerMillimeter;
    return (float)System.Math.Min(System.Math.Max(width / units, minimum), maximum);
  }
  private void DrawText(StyledElement3 container, string text, TextFont font, float x, float y, float width, float extraHeight, ColorValue9 background)
  {
    float textWidth = PdfFontMeasure.MeasureStringWidthWithSpacing(font, text, 0f);
    TextBlock2 block;
    GraphicsPath2 backgroundPath;
    // Centres the measured text on the midpoint of the span from x to x + width.
    float left = x + width / 2f - textWidth / 2f;
    float offset = PdfFontMeasure.GetStrikeoutOffset(font);
    System.Drawing.PointF origin = new System.Drawing.PointF(left, y - offset);
    block = new TextBlock2(font, barColor, barColor, origin, text, new System.Drawing.SizeF(textWidth, font.GetSize()), 0f);
    if (background != null)
    {
      System.Drawing.RectangleF bounds = block.GetBounds();
      // The background matches the text bounds but is extraHeight taller. It is added before the
      // block, so it comes first in the child order.
      backgroundPath = GraphicsPath2.FromRectangle(new System.Drawing.RectangleF(bounds.Left, bounds.Top, bounds.Width, bounds.Height + extraHeight));
      backgroundPath.SetStrokePaint(new SolidFillBrush(background));
      container.AddChild(backgroundPath);
    }
    container.AddChild(block);
  }
}

/*
 * Draws and measures a chart label's text, including text rotated by an angle. MeasureText lays
 * the text out in an available size, keeps the unrotated size in cachedTextSize and returns the
 * bounding box of the rotated text. DrawText reads that cached size to build a rectangle centred
 * on the origin when it rotates the canvas, so MeasureText needs to run first. Both methods choose
 * among the same layouts: plain TextLayout calls, a CharacterClass layout over one run for complex
 * or spaced plain text, and a CharacterClass layout over the text runs for rich text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Aspose.Cells.Drawing.Texts;

#nullable disable
internal sealed class RotatedTextRenderer : ChartLegend
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal Size cachedTextSize = Size.Empty;

  internal RotatedTextRenderer(ChartTitle title, object owner, ElementKind2 kind, BrushKind brushKind)
  {
    this.Element = new ChartLabelElement(title, owner, kind, brushKind);
    this.Element.GetFrameSettings().SetLayoutOption(ChartLayoutOption.None);
    this.Element.GetTextSettings().SetLayoutOption(ChartLayoutOption.None);
  }

  internal ChartLabelElement GetCanvas() => (ChartLabelElement) (object) this.Element;

  internal void DrawText()
  {
    ChartLabelElement element = (ChartLabelElement) (object) this.Element;
    // Both early returns happen before the graphics state is saved, so neither needs a
    // RestoreState.
    if (!this.ShouldDraw())
      return;
    // Axis labels are skipped when the chart's default text format is marked deleted.
    if (this.Element.GetOwner() is ChartAxisScale && element.GetChart().GetDefaultTextFormat().IsDeleted())
      return;
    RenderContext canvas = element.GetChart().Mode();
    GraphicsState gs = canvas.Save();
    // Anti-aliased hinting is switched on only when the chart frame and this element's renderer
    // are both active. The state saved above brings back the old hint at the end.
    if (element.GetChart().GetTextFormat().GetFrameSettings().IsActive() && element.GetRenderer().IsActive() && canvas.TextHint() != TextRenderingHint.AntiAlias)
      canvas.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
    this.Element.PositionLabel();
    RectangleF rectangle = new RectangleF((float) this.Element.Bounds.X, (float) this.Element.Bounds.Y, (float) this.Element.Bounds.Width, (float) this.Element.Bounds.Height);
    // Rotation about the label centre applies only to horizontal text. Vertical or stacked text
    // passes its rotation to TextLayout instead.
    if (this.RotationAngle() != 0 && !this.IsVertical() && !this.IsStacked())
    {
      int centerX = this.Element.Bounds.X + this.Element.Bounds.Width / 2;
      int centerY = this.Element.Bounds.Y + this.Element.Bounds.Height / 2;
      // The rectangle now uses the cached unrotated size centred on (0,0); for example, a 100 x 20
      // cache gives (-50, -10, 100, 20). The transforms below move that origin to the centre of
      // the bounds and turn it by the negative angle.
      rectangle = new RectangleF((float) (-this.cachedTextSize.Width / 2), (float) (-this.cachedTextSize.Height / 2), (float) this.cachedTextSize.Width, (float) this.cachedTextSize.Height);
      canvas.TranslateTransform((float) centerX, (float) centerY);
      canvas.RotateTransform((float) -this.RotationAngle());
    }
    // The renderer and the layout get the same rectangle, in rotated coordinates when the branch
    // above ran.
    element.GetRenderer().SetBounds(rectangle);
    element.GetLayout().SetBounds(rectangle);
    if (!this.IsRichText())
    {
      string text = this.GetText();
      // All-caps and small-caps are both drawn as upper-case text, and MeasureText upper-cases the
      // measured string the same way.
      if (this.GetCanvas().GetFontSettings().IsAllCaps() || this.GetCanvas().GetFontSettings().IsSmallCaps())
        text = text.ToUpper();
      TextOptions textOptions = (object) this.Element.GetTextOptions() as TextOptions;
      // Vertical or stacked plain text always takes the TextLayout path, whatever its rotation.
      if (this.IsVertical() || this.IsStacked())
      {
        TextLayout.DrawText(canvas, rectangle, text, 255, this.Element.Font(), this.Element.Color(), this.HorizontalAlignment(), this.VerticalAlignment(), this.TextRotation(), this.TextDirection());
      }
      else if (textOptions != null && (CharacterClass.NeedsComplexShaping(text) || textOptions.Spacing > 0.0) && FontCatalog.Instance().SupportsText(textOptions.FarEastName, this.Element.Font().Style, text))
      {
        // This path is taken when text options exist, the text needs complex shaping or has
        // positive spacing, and the font catalog supports the text for the far-east font name and
        // style. The whole string then becomes one run carrying the spacing.
        PenStyle alignment = new PenStyle();
        alignment.SetHorizontal(TextLayout.ToStringAlignment(this.HorizontalAlignment()));
        alignment.SetVertical(TextLayout.ToStringAlignment(this.VerticalAlignment()));
        TextRenderer runs = new TextRenderer();
        runs.AddTheme(text, this.Element.Font(), this.Element.Color(), this.Element.GetFontSettings(), TextFormatKind.Spacing, textOptions.Spacing);
        // Wrapping here follows the canvas setting, while the rich-text layout below always wraps.
        new CharacterClass(rectangle, alignment, (IThemeCollection) runs, this.GetCanvas().Font(), this.GetDrawingSettings(), this.GetCanvas().IsTextWrapped())
        {
          Options = textOptions,
          Enabled = true,
          WarningCallback = element.GetChart().GetSettings().WarningCallback
        }.Draw(canvas, element.GetChart().IsEnabled());
      }
      else
      {
        TextLayout.DrawText(canvas, rectangle, text, 0, this.Element.Font(), this.Element.Color(), this.HorizontalAlignment(), this.VerticalAlignment(), this.TextRotation(), this.TextDirection());
      }
    }
    else if ((this.IsVertical() || this.IsStacked()) && this.TextRotation() != 0)
    {
      // Rich text that is vertical or stacked with a nonzero rotation is drawn from GetText, using
      // the element's single font and colour.
      TextLayout.DrawText(canvas, rectangle, this.GetText(), 255, this.Element.Font(), this.Element.Color(), this.HorizontalAlignment(), this.VerticalAlignment(), this.TextRotation(), this.TextDirection());
    }
    else
    {
      PenStyle alignment = new PenStyle();
      alignment.SetHorizontal(TextLayout.ToStringAlignment(this.HorizontalAlignment()));
      alignment.SetVertical(TextLayout.ToStringAlignment(this.VerticalAlignment()));
      // All other rich text is laid out from its runs with wrapping turned on.
      new CharacterClass(rectangle, alignment, this.GetTextRuns(), this.GetCanvas().Font(), this.GetDrawingSettings(), true)
      {
        Options = (object) this.Element.GetTextOptions() as TextOptions,
        Enabled = true,
        WarningCallback = element.GetChart().GetSettings().WarningCallback
      }.Draw(canvas, element.GetChart().IsEnabled());
    }
    // Restores the transform and the text hint saved before drawing, so the rotation does not
    // carry over into later chart drawing.
    canvas.RestoreState(gs);
  }

  internal Size MeasureText(SizeF size)
  {
    Size textSize = Size.Empty;
    // Converts degrees to radians; for example, 30 degrees gives about 0.5236.
    double angle = this.RotationDegrees * 3.141592653589793 / 180.0;
    ChartElement chart = this.GetCanvas().GetChart();
    if (!this.IsRichText())
    {
      string text = this.GetText();
      if (this.GetCanvas().GetFontSettings().IsAllCaps() || this.GetCanvas().GetFontSettings().IsSmallCaps())
        text = text.ToUpper();
      TextOptions textOptions = (object) this.GetTitle().GetTextOptions() as TextOptions;
      // Vertical or stacked text with a rotation is measured by TextLayout and returned unrotated,
      // without updating the cache. With zero rotation it falls through to the paths below.
      if ((this.IsVertical() || this.IsStacked()) && this.TextRotation() != 0)
      {
        textSize = TextLayout.MeasureText(chart.Mode(), text, 255, this.Element.Font(), size, this.HorizontalAlignment(), this.VerticalAlignment(), this.TextRotation(), this.GetCanvas().GetChart().IsEnabled());
        return textSize;
      }
      if (textOptions != null && (CharacterClass.NeedsComplexShaping(text) || textOptions.Spacing > 0.0) && FontCatalog.Instance().SupportsText(textOptions.FarEastName, this.Element.Font().Style, text))
      {
        PenStyle alignment = new PenStyle();
        alignment.SetHorizontal(TextLayout.ToStringAlignment(this.HorizontalAlignment()));
        alignment.SetVertical(TextLayout.ToStringAlignment(this.VerticalAlignment()));
        TextRenderer runs = new TextRenderer();
        runs.AddTheme(text, this.Element.Font(), this.Element.Color(), this.Element.GetFontSettings(), TextFormatKind.Spacing, textOptions.Spacing);
        RectangleF rectangleF = new CharacterClass(new RectangleF(0.0f, 0.0f, size.Width, size.Height), alignment, (IThemeCollection) runs, this.GetCanvas().Font(), this.GetDrawingSettings(), true)
        {
          Options = textOptions,
          Enabled = true,
          WarningCallback = chart.GetSettings().WarningCallback
        }.Measure(chart.Mode(), chart.IsEnabled());
        // Adds 0.5 before truncating, which rounds half up for non-negative sizes; for example,
        // 99.6 x 19.4 becomes 100 x 19.
        textSize = new Size((int) ((double) rectangleF.Width + 0.5), (int) ((double) rectangleF.Height + 0.5));
        this.cachedTextSize = textSize;
        // Computes the box around the rotated text as w|cos|+h|sin| wide and w|sin|+h|cos| high.
        // For 100 x 20 at 30 degrees, 86.6+10 gives 97 and 50+17.3 gives 67 after rounding.
        int num3 = (int) ((double) textSize.Width * Math.Abs(Math.Cos(angle)) + (double) textSize.Height * Math.Abs(Math.Sin(angle)) + 0.5);
        int num4 = (int) ((double) textSize.Width * Math.Abs(Math.Sin(angle)) + (double) textSize.Height * Math.Abs(Math.Cos(angle)) + 0.5);
        return new Size(num3, num4);
      }
      // At plus or minus 90 degrees the available width and height are swapped, so the text is
      // laid out along the space it will fill once turned.
      if (Math.Abs(this.RotationAngle()) == 90)
        size = new SizeF(size.Height, size.Width);
      textSize = TextLayout.MeasureText(chart.Mode(), text, 0, this.Element.Font(), size, this.HorizontalAlignment(), this.VerticalAlignment(), this.TextRotation(), chart.IsEnabled(), this.GetCanvas().GetTextSettings());
      // Two extra units of height are added before caching, on this path only.
      textSize.Height += 2;
      this.cachedTextSize = textSize;
      int num5 = (int) ((double) textSize.Width * Math.Abs(Math.Cos(angle)) + (double) textSize.Height * Math.Abs(Math.Sin(angle)) + 0.5);
      int num6 = (int) ((double) textSize.Width * Math.Abs(Math.Sin(angle)) + (double) textSize.Height * Math.Abs(Math.Cos(angle)) + 0.5);
      return new Size(num5, num6);
    }
    if ((this.IsVertical() || this.IsStacked()) && this.TextRotation() != 0)
    {
      // The same width and height swap at plus or minus 90 degrees applies to rotated rich text.
      if (Math.Abs(this.RotationAngle()) == 90)
        size = new SizeF(size.Height, size.Width);
      // Rotated vertical or stacked rich text is measured from RawText rather than the runs, and
      // also leaves the cache untouched.
      textSize = TextLayout.MeasureText(chart.Mode(), this.RawText, 255, this.Element.Font(), size, this.HorizontalAlignment(), this.VerticalAlignment(), this.TextRotation(), chart.IsEnabled());
      return textSize;
    }
    PenStyle richAlignment = new PenStyle();
    richAlignment.SetHorizontal(TextLayout.ToStringAlignment(this.HorizontalAlignment()));
    richAlignment.SetVertical(TextLayout.ToStringAlignment(this.VerticalAlignment()));
    // All other rich text measures its runs in a box at the origin of the available size. The
    // result is rounded, cached and turned into the rotated bounding box in the same way as above.
    RectangleF rectangleF1 = new CharacterClass(new RectangleF(0.0f, 0.0f, size.Width, size.Height), richAlignment, this.GetTextRuns(), this.GetCanvas().Font(), this.GetDrawingSettings(), true)
    {
      Options = (object) this.GetTitle().GetTextOptions() as TextOptions,
      Enabled = true,
      WarningCallback = chart.GetSettings().WarningCallback
    }.Measure(chart.Mode(), chart.IsEnabled());
    textSize = new Size((int) ((double) rectangleF1.Width + 0.5), (int) ((double) rectangleF1.Height + 0.5));
    this.cachedTextSize = textSize;
    int num9 = (int) ((double) textSize.Width * Math.Abs(Math.Cos(angle)) + (double) textSize.Height * Math.Abs(Math.Sin(angle)) + 0.5);
    int num10 = (int) ((double) textSize.Width * Math.Abs(Math.Sin(angle)) + (double) textSize.Height * Math.Abs(Math.Cos(angle)) + 0.5);
    return new Size(num9, num10);
  }
}

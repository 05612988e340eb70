/// <summary>
/// Draws a text string stretched to fill the shape's box, with an optional offset reflection.
/// Render saves the canvas state, enables antialiasing, and uses italic when the text options
/// report locked. Opacity maps to alpha as 255 times opacity, so 0.5 gives 127; a zero line weight
/// makes the outline color fully transparent. The canvas is then scaled so the measured text
/// matches the box: text 100 wide in a 200-wide box gives scaleX 2. The draw origin is divided by
/// the same scale so it lands on the box corner after the prepended transform. Drawing objects are
/// disposed, and the saved state is restored at the end.
/// </summary>
internal sealed class RotatedTextRenderer3 : ShapeBase
{
    internal RotatedTextRenderer3(RenderContext context, float left, float top, ShapeRenderer2 renderer)
        : base(context, left, top, (ShapeObject)renderer)
    {
    }

    internal override void Render()
    {
        RenderContext canvas = GraphicsCanvas;
        System.Drawing.Drawing2D.GraphicsState state = canvas.Save();
        canvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        GeometryRecord effect = RenderContext2.GetLine();
        ExportOptions3 textOptions = RenderContext2.GetShadow();
        System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
        if (textOptions.IsLocked())
        {
            fontStyle = System.Drawing.FontStyle.Italic;
        }

        int alpha = (int)(255.0 * (double)effect.GetOpacity());
        int distance = (int)(effect.GetOffsetX() - effect.GetSize());
        RenderContext2.GetLeftHandle().GetFormat().Update();
        TextEffectPainter painter = new TextEffectPainter();
        System.Drawing.Color lineColor = RenderContext2.GetRightHandle().GetColor();
        if (RenderContext2.GetRightHandle().GetWeight() == 0f)
        {
            lineColor = System.Drawing.Color.FromArgb(0, lineColor);
        }

        painter.Fill(RenderContext2.GetLeftHandle().GetColor(), lineColor, (int)RenderContext2.GetRightHandle().GetWeight());
        if (effect.IsEnabled())
        {
            painter.SetSmooth(true);
            painter.Reset();
            System.Drawing.Color effectColor = effect.GetColor();
            painter.SetReflection(System.Drawing.Color.FromArgb(alpha, effectColor.R, effectColor.G, effectColor.B), distance, new System.Drawing.Point((int)effect.GetOffsetX(), (int)effect.GetOffsetY()));
        }
        else
        {
            painter.SetSmooth(false);
        }

        System.Drawing.Font font = new System.Drawing.Font(textOptions.Suffix(), (float)textOptions.Precision());
        System.Drawing.FontFamily family = new System.Drawing.FontFamily(font.Name);
        System.Drawing.StringFormat format = new System.Drawing.StringFormat();
        float textWidth = 0f;
        float textHeight = 0f;
        // This DrawString call at the origin fills textWidth and textHeight through ref; the
        // scaled drawing below runs only when it returns true.
        if (painter.DrawString(canvas, family, fontStyle, textOptions.Precision() + 12, textOptions.Prefix(), new System.Drawing.Point(0, 0), format, ref textWidth, ref textHeight))
        {
            float scaleX = RenderContext2.GetWidth() / textWidth;
            float scaleY = RenderContext2.GetHeight() / textHeight;
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Scale(scaleX, scaleY, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            canvas.MultiplyTransform(matrix, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(0f, 0f, textWidth, textHeight);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(bounds);
            System.Drawing.Brush brush = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path);
            // The earlier plain fill is replaced by a brush built over the measured text
            // rectangle.
            painter.Fill(brush, lineColor, (int)RenderContext2.GetRightHandle().GetWeight());
            System.Drawing.RectangleF rectangle = RenderContext2.GetRectangle();
            painter.DrawString(canvas, family, fontStyle, textOptions.Precision() + 12, textOptions.Prefix(), new System.Drawing.Point((int)(rectangle.X / scaleX), (int)(rectangle.Y / scaleY)), format);
            brush.Dispose();
            path.Dispose();
            matrix.Dispose();
        }

        format.Dispose();
        family.Dispose();
        font.Dispose();
        GraphicsCanvas.RestoreState(state);
    }
}

using System;

/// <summary>
/// Draws a round marker: a light circle with a dark gray border and an optional black centre.
/// </summary>
internal sealed class ShadowPainter : ShapeRenderer
{
    /// <inheritdoc/>
    public override void DrawFrame(
        Painter painter, IRenderContext context, float width, float height, RenderOptions options)
    {
        // Define dimensions
        var margin = (Math.Min(width, height) - 0.7f) / 2;
        var centerX = width / 2;
        var centerY = height / 2;

        // The origin is moved to the box centre, so the circle is drawn around 0,0.
        context.GetState().__n892fece9082bb4022bf7ac5d(
            painter.gvxc().__nd31ae36acb27250cd87455a7(1, 0, 0, 1, centerX, centerY));

        // The radius is half the smaller side less the 0.7 border. For example, a 20×10 box gives
        // (10 − 0.7) / 2 = 4.65.
        painter.gvyv(margin);
        context.GetState().__n75c958ce87f3a0126a221fba(
            painter.gvxc().CreatePen(System.Drawing.Color.WhiteSmoke));

        // define a dark gray border 0.7pt wide
        painter.gvyx(painter.gvxc().CreatePen(painter.gvxk(System.Drawing.Color.DarkGray)), 0.7f);
        context.SetFill(DrawMode.Default);

        // When clzk is set, a black centre of 0.428 × radius is added, so 4.65 gives about 1.99.
        if (clzk)
        {
            // Define dimensions
            margin = margin * 0.428f;

            context.GetState().__n75c958ce87f3a0126a221fba(
                painter.gvxc().CreatePen(System.Drawing.Color.Black));

            painter.gvyv(margin);
            context.SetFill(DrawMode.Default);
        }
    }
}

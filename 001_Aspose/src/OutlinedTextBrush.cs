using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// This class is used to create brush which draws outlined string.
/// </summary>
internal sealed class OutlinedTextBrush : ITextDrawer
{
    /// <summary>Represents the spot color.</summary>
    protected Color spotColor;

    /// <summary>Represents the outline color.</summary>
    protected Color outlineColor;

    /// <summary>Represents the outline width.</summary>
    protected int outlineWidth;

    /// <summary>Represents the mode of printing.</summary>
    protected bool flatFill;

    /// <summary>Represents the SpotBrush.</summary>
    protected Brush spotBrush;

    /// <summary>Represents the spot is color or not.</summary>
    protected bool useSolidFill;

    /// <summary>Constructor of OutlinedTextBrush with color.</summary>
    public OutlinedTextBrush()
        : base()
    {
        // Defaults give an outline stroked at eight widths and a solid fill; spotColor stays the
        // default Color until Configure is called.
        outlineWidth = 8;
        flatFill = false;
        spotBrush = null;
        useSolidFill = true;
    }

    /// <summary>This method is used to set the spot property for different brushes.</summary>
    /// <param name="spot">spot with a Color.</param>
    /// <param name="outline">outline Color.</param>
    /// <param name="width">outline width.</param>
    /// <param name="flat">mode of printing.</param>
    public void Configure(Color spot, Color outline, int width, bool flat)
    {
        // Selects the solid-color fill. spotBrush is left as it was but is ignored while
        // useSolidFill is true.
        this.spotColor = spot;
        this.useSolidFill = true;
        this.outlineColor = outline;
        this.outlineWidth = width;
        this.flatFill = flat;
    }

    /// <summary>This method is used to set the spot property for different brushes.</summary>
    /// <param name="spot">spot with a Brush.</param>
    /// <param name="outline">outline Color.</param>
    /// <param name="width">outline width.</param>
    /// <param name="flat">mode of printing.</param>
    public void Configure(Brush spot, Color outline, int width, bool flat)
    {
        // Selects the brush fill. A null brush is not checked here and reaches FillPath when
        // drawing.
        this.spotBrush = spot;
        this.useSolidFill = false;
        this.outlineColor = outline;
        this.outlineWidth = width;
        this.flatFill = flat;
    }

    /// <summary>This method is used to draw outline String with a Point struct point.</summary>
    /// <param name="graphics">drawing.</param>
    /// <param name="fontFamily">The FontFamily used to draw the String.</param>
    /// <param name="fontStyle">The font style used to draw the string.</param>
    /// <param name="emSize">font.</param>
    /// <param name="text">indicate a string.</param>
    /// <param name="origin">Specify where to draw.</param>
    /// <param name="format">StringFormat object use.</param>
    /// <returns>Return if it is successful.</returns>
    public bool DrawString(RenderContext graphics, FontFamily fontFamily, FontStyle fontStyle, int emSize, string text, Point origin, StringFormat format)
    {
        GraphicsPath path = new GraphicsPath();
        path.AddString(text, fontFamily, (int)fontStyle, (float)emSize, origin, format);
        // The outline is stroked once per width from 1 up to outlineWidth, thinnest first, all
        // with round joins. With width 8 that is eight strokes of 1 to 8 units. With zero or a
        // negative width no outline is drawn.
        for (int width = 1; width <= this.outlineWidth; width++)
        {
            LinePen pen = new LinePen(this.outlineColor, (float)width);
            pen.aumb(LineJoin.Round);
            graphics.DrawPath(pen, path);
            pen.Dispose();
        }

        // The fill comes after the outline so that it covers the inner half of every stroke and
        // only the outer rim stays visible.
        if (!this.flatFill)
        {
            // The fill is repeated outlineWidth times, so with zero or a negative width no fill is
            // drawn at all. The flat branch fills exactly once whatever the width is.
            for (int pass = 1; pass <= this.outlineWidth; pass++)
            {
                if (this.useSolidFill)
                {
                    // A new SolidBrush is created on every pass and disposed after the fill.
                    SolidBrush brush = new SolidBrush(this.spotColor);
                    graphics.FillPath(brush, path);
                    brush.Dispose();
                }
                else
                {
                    graphics.FillPath(this.spotBrush, path);
                }
            }
        }
        else if (this.useSolidFill)
        {
            SolidBrush brush = new SolidBrush(this.spotColor);
            graphics.FillPath(brush, path);
            brush.Dispose();
        }
        else
        {
            graphics.FillPath(this.spotBrush, path);
        }
        path.Dispose();
        return true;
    }

    /// <summary>This method is used to draw outline String with a Rectangle struct rect.</summary>
    /// <param name="graphics">drawing.</param>
    /// <param name="fontFamily">The FontFamily used to draw the String.</param>
    /// <param name="fontStyle">The font style used to draw the string.</param>
    /// <param name="emSize">font.</param>
    /// <param name="text">indicate a string.</param>
    /// <param name="layout">Specify where to draw.</param>
    /// <param name="format">StringFormat object use.</param>
    /// <returns>Return if it is successful.</returns>
    public bool DrawString(RenderContext graphics, FontFamily fontFamily, FontStyle fontStyle, int emSize, string text, Rectangle layout, StringFormat format)
    {
        GraphicsPath path = new GraphicsPath();
        path.AddString(text, fontFamily, (int)fontStyle, (float)emSize, layout, format);
        // The outline is stroked the same way as in the Point overload: each width from 1 to
        // outlineWidth with round joins, followed by the fill.
        for (int width = 1; width <= this.outlineWidth; width++)
        {
            LinePen pen = new LinePen(this.outlineColor, (float)width);
            pen.aumb(LineJoin.Round);
            graphics.DrawPath(pen, path);
            pen.Dispose();
        }

        // The fill is drawn after the outline so it overlays the inner part of the strokes. In
        // non-flat mode it is repeated outlineWidth times.
        if (!this.flatFill)
        {
            for (int pass = 1; pass <= this.outlineWidth; pass++)
            {
                if (this.useSolidFill)
                {
                    SolidBrush brush = new SolidBrush(this.spotColor);
                    graphics.FillPath(brush, path);
                    brush.Dispose();
                }
                else
                {
                    graphics.FillPath(this.spotBrush, path);
                }
            }
        }
        else if (this.useSolidFill)
        {
            SolidBrush brush = new SolidBrush(this.spotColor);
            graphics.FillPath(brush, path);
            brush.Dispose();
        }
        else
        {
            graphics.FillPath(this.spotBrush, path);
        }
        path.Dispose();
        return true;
    }

    /// <summary>This method is used to measure outline String with a Point struct point.</summary>
    /// <param name="graphics">drawing.</param>
    /// <param name="fontFamily">The FontFamily used to draw the String.</param>
    /// <param name="fontStyle">The font style used to draw the string.</param>
    /// <param name="emSize">font.</param>
    /// <param name="text">indicate a string.</param>
    /// <param name="origin">Specify where to draw.</param>
    /// <param name="format">StringFormat object use.</param>
    /// <param name="width">Specify where to draw(x).</param>
    /// <param name="height">Specify where to draw(y).</param>
    /// <returns>Return if it is successful.</returns>
    public bool DrawString(RenderContext graphics, FontFamily fontFamily, FontStyle fontStyle, int emSize, string text, Point origin, StringFormat format, ref float width, ref float height)
    {
        GraphicsPath path = new GraphicsPath();
        path.AddString(text, fontFamily, (int)fontStyle, (float)emSize, origin, format);

        // The measured values are seeded with the origin coordinates. MeasureHelper.avil receives
        // them by ref, together with the text path.
        width = (float)origin.X;
        height = (float)origin.Y;
        // If path measurement fails, false is returned. width and height may already have been
        // changed by that point.
        bool measured = MeasureHelper.avil(graphics, path, ref width, ref height);
        path.Dispose();
        if (!measured)
        {
            return false;
        }

        float outlineX = 0;
        float outlineY = 0;
        // Converts the outline width through the same helper, with a second argument of zero. Only
        // outlineX is used afterwards.
        if (!MeasureHelper.avil(graphics, (float)this.outlineWidth, 0, ref outlineX, ref outlineY))
        {
            return false;
        }

        // Expand the region with the thickness of outline
        width = width + outlineX;
        // The height also grows by outlineX, the converted horizontal outline size. outlineY is
        // never read.
        height = height + outlineX;

        return true;
    }

    /// <summary>This method is used to measure outline String with a Rectangle struct rect.</summary>
    /// <param name="graphics">drawing.</param>
    /// <param name="fontFamily">The FontFamily used to draw the String.</param>
    /// <param name="fontStyle">The font style used to draw the string.</param>
    /// <param name="emSize">font.</param>
    /// <param name="text">indicate a string.</param>
    /// <param name="layout">Specify where to draw.</param>
    /// <param name="format">StringFormat object use.</param>
    /// <param name="width">Specify where to draw(x).</param>
    /// <param name="height">Specify where to draw(y).</param>
    /// <returns>Return if it is successful.</returns>
    public bool DrawString(RenderContext graphics, FontFamily fontFamily, FontStyle fontStyle, int emSize, string text, Rectangle layout, StringFormat format, ref float width, ref float height)
    {
        GraphicsPath path = new GraphicsPath();
        path.AddString(text, fontFamily, (int)fontStyle, (float)emSize, layout, format);

        // Here the seed values are the layout rectangle's size rather than its position, unlike
        // the Point overload, which seeds with the origin.
        width = (float)layout.Width;
        height = (float)layout.Height;
        bool measured = MeasureHelper.avil(graphics, path, ref width, ref height);
        path.Dispose();
        if (!measured)
        {
            return false;
        }

        float outlineX = 0;
        float outlineY = 0;
        // Converts the outline width through the same helper, with a second argument of zero. Only
        // outlineX is used afterwards.
        if (!MeasureHelper.avil(graphics, (float)this.outlineWidth, 0, ref outlineX, ref outlineY))
        {
            return false;
        }

        // Expand the region with the thickness of outline
        width = width + outlineX;
        // The height also grows by outlineX, the converted horizontal outline size. outlineY is
        // never read.
        height = height + outlineX;

        return true;
    }
}

/*
 * Holds the drawing data of one shape: bounds, border, fill, shadow, an index fixed at
 * construction and a scale. Visitors reach it through Accept, which passes the object itself to
 * visitor.Visit; consumers read the data through the getters.
 */
using System.Drawing;

internal sealed class ShapeFormat3 : IDrawable2
{
    private RectangleF bounds;
    private DrawingElement border;
    private TextDecoration fill;
    private RenderRequest shadow;
    private int index;
    private float scale;

    /// <summary>
    /// Scale defaults to 1 and index cannot change after construction.
    /// </summary>
    public ShapeFormat3(int index)
    {
        this.scale = 1f;
        this.index = index;
    }

    public override void Accept(ShapeVisitor visitor)
    {
        visitor.Visit(this);
    }

    /// <summary>
    /// Produces no output, so text writers see nothing of this shape.
    /// </summary>
    public override void WriteTo(System.IO.TextWriter writer)
    {
    }

    public RectangleF GetBounds()
    {
        return this.bounds;
    }

    public void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }

    public DrawingElement GetBorder()
    {
        return this.border;
    }

    public void SetBorder(DrawingElement value)
    {
        this.border = value;
    }

    public TextDecoration GetFill()
    {
        return this.fill;
    }

    public void SetFill(TextDecoration value)
    {
        this.fill = value;
    }

    public RenderRequest GetShadow()
    {
        return this.shadow;
    }

    public void SetShadow(RenderRequest value)
    {
        this.shadow = value;
    }

    public int GetIndex()
    {
        return this.index;
    }

    public float GetScale()
    {
        return this.scale;
    }

    public void SetScale(float value)
    {
        this.scale = value;
    }
}

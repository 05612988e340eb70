/*
 * Serializable positioned text element with a scale and a visibility flag, routed to visitors and
 * renderers through their VisitWfc methods.
 */
using System;
using System.Drawing;

[Serializable]
internal class TextLabel : Element2
{
    private bool visible;
    private float scale;

    public TextLabel(PointF position, string text, float scale) : base(position, text)
    {
        this.scale = scale;
    }

    public override void Accept(NodeVisitor8 visitor)
    {
        visitor.VisitWfc(this);
    }

    public override void Accept(ElementRenderer4 renderer)
    {
        renderer.VisitWfc(this);
    }

    /// <summary>
    /// Returns itself for any requested type, whatever type is passed.
    /// </summary>
    public override Node5 GetByType(Type type)
    {
        return this;
    }

    /// <summary>
    /// The bounds are a square whose side equals scale, anchored at the position; e.g. scale 12 at
    /// (5, 5) reaches (17, 17).
    /// </summary>
    public override RectangleF GetBounds()
    {
        PointF position = GetPosition();
        float size = GetScale2();
        return new RectangleF(position, new SizeF(size, GetScale2()));
    }

    public bool GetVisible3()
    {
        return visible;
    }

    public void SetVisible4(bool value)
    {
        visible = value;
    }

    public float GetScale2()
    {
        return scale;
    }

    public void SetScale2(float value)
    {
        scale = value;
    }
}

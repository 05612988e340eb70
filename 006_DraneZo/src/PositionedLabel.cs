/*
 * Serializable node holding a point, an order number and a label, where the order and label are
 * fixed at construction and only the point can change. Both Accept overloads call VisitVqw on the
 * visitor or renderer, and GetByType returns this node for any requested type.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class PositionedLabel : Node5
{
    /// <summary>
    /// The constructor overwrites this starting value with the point it is given.
    /// </summary>
    private PointF location = PointF.Empty;

    private readonly int order;

    private readonly string label;

    public PositionedLabel(PointF location, int order, string label)
    {
        this.location = location;
        this.order = order;
        this.label = label;
    }

    public override void Accept(NodeVisitor8 visitor)
    {
        visitor.VisitVqw(this);
    }

    public override void Accept(ElementRenderer4 renderer)
    {
        renderer.VisitVqw(this);
    }

    public override Node5 GetByType(Type type)
    {
        return this;
    }

    public PointF GetLocation() {
        return location;
    }

    public void SetLocation(PointF value) {
        location = value;
    }

    public int GetOrder() {
        return order;
    }

    public string GetLabel() {
        return label;
    }
}

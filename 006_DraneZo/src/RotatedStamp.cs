/*
 * A shading element that holds a position, size, rotation angle, visibility flag and direction,
 * with plain getters and setters. ApplyText appends these values to the given text as one
 * formatted string. It writes the position relative to localPos when GetFlag is true, then moves
 * localPos to this position. Cloning copies all five fields through AddChild.
 */
using System.Drawing;

internal sealed partial class RotatedStamp : ColorTransformBase
{
    internal RotatedStamp(ResourceRegistry4 drawingInternal, PointF position, SizeF size, float angle, bool visible,
        TextDirection direction, bool autoEffect = true)
        : base(drawingInternal, autoEffect)
    {
        rotation = 0.0f;
        this.position = position;
        this.size = size;
        rotation = angle;
        this.visible = visible;
        this.direction = direction;
    }

    internal RotatedStamp(ResourceRegistry4 drawingInternal)
        : base(drawingInternal, true)
    {
        // This constructor leaves every field except rotation at its default; CreateChild fills
        // them in through AddChild.
        rotation = 0.0f;
    }

    internal override void AcceptVisitor(ContentVisitorBase visitor)
    {
        visitor.OnShading(this);
    }

    public PointF GetPosition()
    {
        var result = position;
        return result;
    }

    public void SetPosition(PointF value)
    {
        position = value;
    }

    public SizeF GetSize()
    {
        var result = size;
        return result;
    }

    public void SetSize(SizeF value)
    {
        size = value;
    }

    public float GetRotation()
    {
        var result = rotation;
        return result;
    }

    public void SetRotation(float value)
    {
        rotation = value;
    }

    public bool GetVisible()
    {
        var result = visible;
        return result;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public TextDirection GetDirection()
    {
        var result = direction;
        return result;
    }

    public void SetDirection(TextDirection value)
    {
        direction = value;
    }

    internal override string ApplyText(string text, ref PointF localPos)
    {
        // The visibility flag and the direction are written with the same two strings: visible and
        // Clockwise give the first, and anything else gives the second. With GetFlag true,
        // position (10, 20) and localPos (4, 5), the coordinates written are 6 and 15.
        var s = ValueConverter5.FormatDoubleNoNaN(GetSize().Width) + StringDecoder2.GetString(1580709144) +
                ValueConverter5.FormatDoubleNoNaN(GetSize().Height) + StringDecoder2.GetString(1580706615) +
                ValueConverter5.FormatDoubleNoNaN(GetRotation()) + StringDecoder2.GetString(1580706615) +
                (GetVisible() ? StringDecoder2.GetString(1580726572) : StringDecoder2.GetString(1580706923)) +
                StringDecoder2.GetString(1580706615) +
                (GetDirection() == TextDirection.Clockwise
                    ? StringDecoder2.GetString(1580726572)
                    : StringDecoder2.GetString(1580706923)) +
                StringDecoder2.GetString(1580706615) +
                ValueConverter5.FormatDoubleNoNaN(GetPosition().X - (GetFlag() ? localPos.X : 0f)) +
                StringDecoder2.GetString(1580709144) +
                ValueConverter5.FormatDoubleNoNaN(GetPosition().Y - (GetFlag() ? localPos.Y : 0f));
        // localPos becomes the absolute position, so a later call with the same localPos measures
        // its offset from here.
        localPos = GetPosition();
        var result = text + s;
        return result;
    }

    public RotatedStamp Clone()
    {
        var result = (RotatedStamp)CreateChild(true, context3);
        return result;
    }

    internal override TreeNode4 CreateChild(bool explicitCallFlag, ResourceRegistry4 drawingInternal)
    {
        EnsureValid();
        // No OnChildAdded or OnChildRemoved step runs here, so explicitCallFlag makes no
        // difference to the copy.
        var result = new RotatedStamp(drawingInternal);
        result.AddChild(this);
        return result;
    }

    internal override void AddChild(TreeNode4 obj)
    {
        var type = (RotatedStamp)obj;
        position = type.position;
        size = type.size;
        rotation = type.rotation;
        visible = type.visible;
        direction = type.direction;
        // Fields are copied by value; PointF and SizeF are structs, so the copy shares nothing
        // mutable with the source.
        base.AddChild(type);
    }
}

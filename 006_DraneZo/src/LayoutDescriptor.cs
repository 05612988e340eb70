using System;
using System.Text;


internal sealed class LayoutDescriptor : NamedObject
{
    public override void EmitEnd()
    {
        this.LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 painter)
    {
        this.Painter = painter;
    }

    public override string GetKind()
    {
        return StringDecoder2.GetString(1580694982);
    }

    public int GetWidth()
    {
        return Convert.ToInt32(this.Attributes[StringDecoder2.GetString(1580716174)]);
    }

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580694877);
    }

    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1580668665);
    }

    /// <summary>
    /// Passes the width attribute as the height argument, and no trim is applied.
    /// </summary>
    public override Bounds CreateShape(int left, int top, int availableWidth, int height)
    {
        int width = Convert.ToInt32(this.Attributes[StringDecoder2.GetString(1580716174)]);
        return this.CreateBoundsFull(left, top, availableWidth, width, false, false, 0, 0);
    }

    /// <summary>
    /// Right-aligns a box of the attribute width within availableWidth. For example, left 10,
    /// available 100, width 30 puts x at 80. A top trim moves y up and shortens h by topInset. A
    /// bottom trim shortens h only.
    /// </summary>
    public Bounds CreateBoundsFull(int left, int top, int availableWidth, int height, bool trimTop, bool trimBottom, int topInset, int bottomInset)
    {
        // Convert.ToInt32 throws when the attribute text is not numeric, and a missing key throws
        // on lookup.
        int width = Convert.ToInt32(this.Attributes[StringDecoder2.GetString(1580716174)]);
        int y = top;
        int h = height;
        if (trimTop)
        {
            y -= topInset;
            h -= topInset;
        }
        if (trimBottom)
        {
            h -= bottomInset;
        }
        return new Bounds(left + availableWidth - width, y, width, h);
    }
}

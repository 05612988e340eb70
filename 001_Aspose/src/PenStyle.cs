/*
 * Holds horizontal and vertical StringAlignment values through paired get and set methods; both
 * start as StringAlignment.Near, the enum's zero value.
 */
using System.Drawing;

internal sealed class PenStyle
{
    private StringAlignment alignment;
    private StringAlignment lineAlignment;

    public StringAlignment Alignment()
    {
        return this.alignment;
    }

    public void Alignment(StringAlignment value)
    {
        this.alignment = value;
    }

    public StringAlignment LineAlignment()
    {
        return this.lineAlignment;
    }

    public void LineAlignment(StringAlignment value)
    {
        this.lineAlignment = value;
    }
}

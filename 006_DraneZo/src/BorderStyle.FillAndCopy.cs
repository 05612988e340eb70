/*
 * Holds a border's fill and stroke width, built from a given fill, a plain color or an XML
 * element. CreateCopy runs DeepCopyFrom only when deep is set, then always runs CopyFrom.
 */
using DraneZo;
using System.Drawing;
using System.Xml;

internal sealed partial class BorderStyle : wqu
{
    internal BorderStyle(mfk owner, sbw fill, float width)
        : base(owner)
    {
        strokeWidth = 0f;
        this.fill = egjh(fill);
        strokeWidth = width;
    }

    internal BorderStyle(Color color, float width)
        : base(null)
    {
        strokeWidth = 0f;
        fill = new kkc(color);
        strokeWidth = width;
    }

    internal BorderStyle(XmlElement element, mfk owner)
        : base(owner)
    {
        strokeWidth = 0f;
        LoadFromXml(element);
    }

    internal override void LoadFromXml(XmlElement element)
    {
        // The fill is built by sbw.ejbg from fsgw and the value wda.fpdn reads from the element;
        // the width falls back to 0.
        fill = sbw.ejbg(fsgw, wda.fpdn(element, eno.blpb(1986045372), true));
        strokeWidth = wda.fpdl(element, eno.blpb(1986403944), 0f, true);
    }

    public sbw GetFill()
    {
        fshg();
        fill.ejbk();
        sbw result = fill;
        return result;
    }

    internal override wqu CreateCopy(bool deep, mfk owner)
    {
        fshg();
        BorderStyle copy = new BorderStyle(owner);
        if (deep)
        {
            copy.DeepCopyFrom(this);
        }

        copy.CopyFrom(this);
        return copy;
    }

    internal override void CopyFrom(wqu source)
    {
        BorderStyle other = (BorderStyle)source;
        // This copies references, so the copy and the source share one fill object.
        fill = other.fill;
        strokeWidth = other.strokeWidth;
    }

    internal override void DeepCopyFrom(wqu source)
    {
        BorderStyle other = (BorderStyle)source;
        // An nkb fill goes through egjh, as in the owner-taking constructor; any other fill copies
        // itself. The width is left to CopyFrom.
        if (!(other.fill is nkb))
        {
            fill = other.fill.__na0b71aaecf13f8adf566106c();
        }
        else
        {
            fill = egjh(other.fill);
        }
    }
}

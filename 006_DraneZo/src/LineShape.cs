/*
 * A line shape with explicit start and end points (ebwn, ebwo) on top of a base that holds a list
 * of gip points. ReadXml loads both endpoints from pooled attribute names before letting the base
 * read the rest. CreateClone starts from an empty point list and fills it either by the deep-copy
 * path or by AssignFrom. Both paths then copy the endpoints and base fields through
 * __nb0b07def71953dbfe7a80f3c.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class LineShape : jlh
{
    internal LineShape(mmh owner, List<gip> points, PointF start, PointF end) : base(owner, points)
    {
        this.ebwn = start;
        this.ebwo = end;
    }

    internal LineShape(mmh owner, PointF start, PointF end) : base(owner, new List<gip>())
    {
        this.ebwn = start;
        this.ebwo = end;
    }

    internal override void ReadXml(XmlElement element)
    {
        // The true argument is passed to khr.cwpm for each endpoint. The endpoints are read before
        // base.ReadXml, so base processing can see them.
        this.ebwn = khr.cwpm(element, StringPool.cnru(237969536), true);
        this.ebwo = khr.cwpm(element, StringPool.cnru(237969553), true);
        base.ReadXml(element);
    }

    internal override void __n099e6addcefa7af87bcfcfa0(ayy visitor)
    {
        visitor.__n4ef309e738ef39cbe7edf140(this);
    }

    public PointF GetStart()
    {
        PointF start = this.ebwn;
        return start;
    }

    public void SetStart(PointF start)
    {
        this.ebwn = start;
    }

    public PointF GetEnd()
    {
        PointF end = this.ebwo;
        return end;
    }

    public void SetEnd(PointF end)
    {
        this.ebwo = end;
    }

    internal override void __n1bda71687291c6abfd465c40()
    {
        base.__n1bda71687291c6abfd465c40();
    }

    public LineShape Clone()
    {
        LineShape clone = (LineShape)this.__n87b2cec93f6378d06f7bee6c(true, this.gbrv);
        return clone;
    }

    internal override yrg CreateClone(bool deep, mmh owner)
    {
        gbsc();
        LineShape clone = new LineShape(owner, new List<gip>());
        // The deep flag only chooses how base content is brought over, through
        // __ncf1abdcb0ac0edb5a2e4a572 or through AssignFrom. The endpoint copy below runs either
        // way.
        if (deep) {
            clone.__ncf1abdcb0ac0edb5a2e4a572(this);
        }
        else {
            clone.AssignFrom(this);
        }
        clone.__nb0b07def71953dbfe7a80f3c(this);
        yrg result = clone;
        return result;
    }

    internal override void __nb0b07def71953dbfe7a80f3c(yrg source)
    {
        LineShape other = (LineShape)source;
        this.ebwn = other.ebwn;
        this.ebwo = other.ebwo;
        base.__nb0b07def71953dbfe7a80f3c(other);
    }
}

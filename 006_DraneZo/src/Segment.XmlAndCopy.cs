/*
 * Pairs a fill Brush with an opacity, built from a Brush, from a color, or from XML through
 * ReadXml. Clone always applies CopyFrom, and when force is set it runs CopyDeepFrom first. The
 * Brush constructor and CopyDeepFrom rebuild ResourceBrush fills through ResolveBrush, which looks
 * the resource up through this segment's gabv.
 */
using System.Xml;

internal sealed partial class Segment : ExpressionVisitor
{
    internal Segment(Document2 document, Brush brush, float opacity) : base(document)
    {
        Fill = ResolveBrush(brush);
        Opacity = opacity;
    }

    /// <summary>
    /// This form passes no document to the base, and the fill is a new ColorFill of the given
    /// color.
    /// </summary>
    internal Segment(System.Drawing.Color color, float opacity) : base(null)
    {
        Fill = new ColorFill(color);
        Opacity = opacity;
    }

    internal override void ReadXml(XmlElement xmlElement)
    {
        // Both attributes are read as required, and 0 is the fallback passed to atpn.
        Fill = Brush.agyk(gabv, XmlHelper.atpp(xmlElement, StringTable.ypf(1422291109), true));
        Opacity = XmlHelper.atpn(xmlElement, StringTable.ypf(1421895871), 0f, required: true);
    }

    internal override void Accept(IShapeVisitor visitor)
    {
        visitor.fkaf(this);
    }

    public Brush GetFill()
    {
        gacd();
        // gacd() and then agyo() run on the fill before it is returned.
        Fill.agyo();
        return Fill;
    }

    public float GetOpacity()
    {
        return Opacity;
    }

    public Segment Clone()
    {
        return (Segment)acjz(fnex: true, gabv);
    }

    internal override ExpressionVisitor Clone(bool force, Document2 texState)
    {
        gacd();
        Segment clone = new Segment(texState);
        if (force)
        {
            clone.CopyDeepFrom(this);
        }

        // In both cases, CopyFrom runs after CopyDeepFrom and assigns Fill and Opacity from the
        // source.
        clone.CopyFrom(this);
        return clone;
    }

    internal override void CopyFrom(ExpressionVisitor source)
    {
        Segment other = (Segment)source;
        Fill = other.Fill;
        Opacity = other.Opacity;
    }

    internal override void CopyDeepFrom(ExpressionVisitor source)
    {
        Segment other = (Segment)source;
        if (!(other.Fill is ResourceBrush))
        {
            Fill = other.Fill.acjz();
        }
        else
        {
            Fill = ResolveBrush(other.Fill);
        }
    }

    private Brush ResolveBrush(Brush brush)
    {
        // A null brush also fails this test and is returned unchanged.
        if (!(brush is ResourceBrush))
        {
            return brush;
        }

        ResourceBrush resourceBrush = (ResourceBrush)brush;
        return new ResourceBrush(ResourceResolver.fuun<wvv>(gabv, resourceBrush.cqut()), resourceBrush.cquu(),
            resourceBrush.agyh);
    }

    internal override void Release()
    {
        // acxa() runs on Fill before base.Release, so a null Fill throws NullReferenceException
        // here.
        Fill.acxa();
        base.Release();
    }
}

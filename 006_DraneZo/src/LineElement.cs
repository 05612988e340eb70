/*
 * Models a line shape as a start point and an end point on top of ShapeBase. The points come from
 * the constructors, from two point attributes in XML, or from another LineElement through
 * CopyFrom. Cloning goes through CreateCopy, which builds an instance with an empty point list in
 * the target document, copies deeply or shallowly, and then copies the points and base state.
 * Visitors reach a line through VisitLine.
 */
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class LineElement : ShapeBase
{

  /// <summary>
  /// Initialize an instance of <see cref="LineElement"/>.
  /// </summary>
internal LineElement(Document a, System.Collections.Generic.List<PathPoint> b, System.Drawing.PointF c, System.Drawing.PointF d) : base(a, b)
    {
        start = c;
        end = d;
    }

  /// <summary>
  /// Initialize an instance of <see cref="LineElement"/>.
  /// </summary>
internal LineElement(Document a, System.Drawing.PointF b, System.Drawing.PointF c) : base(a, new System.Collections.Generic.List<PathPoint>())
    {
        start = b;
        end = c;
    }

internal override void LoadFromXml(System.Xml.XmlElement a)
    {
        // Both points are read before base.LoadFromXml processes the same element.
        start = XmlHelper.ReadPoint(a, StringTable.Lookup(-1427627051), true);
        end = XmlHelper.ReadPoint(a, StringTable.Lookup(-1427627066), true);
        base.LoadFromXml(a);
    }

internal override void Accept(IVisitor a)
    {
        a.VisitLine(this);
    }

  public System.Drawing.PointF GetStart()
    {
        System.Drawing.PointF a = start;
        return a;
    }

  public void SetStart(System.Drawing.PointF a)
    {
        start = a;
    }

  public System.Drawing.PointF GetEnd()
    {
        System.Drawing.PointF a = end;
        return a;
    }

  public void SetEnd(System.Drawing.PointF a)
    {
        end = a;
    }

internal override void Prepare()
    {
        base.Prepare();
    }

/// <summary>
/// Returns clone of this instance.
/// </summary>
public LineElement Clone()
    {
        // Clone always makes a deep copy within the owning document.
        LineElement a = (LineElement)CreateCopy(true, OwnerDocument);
        return a;
    }

internal override IElement CreateCopy(bool a, Document b)
    {
        EnsureResolved();
        LineElement c = new LineElement(b, new System.Collections.Generic.List<PathPoint>());
        bool d = a;
        if (d)
        {
            c.CopyDeep(this);
        }
        else
        {
            c.CopyShallow(this);
        }
        // CopyFrom runs after CopyDeep or CopyShallow, so the start point, end point and base
        // state it writes are the values the copy keeps.
        c.CopyFrom(this);
        IElement e = c;
        return e;
    }

internal override void CopyFrom(IElement a)
    {
        LineElement b = (LineElement)a;
        start = b.start;
        end = b.end;
        // The same source is passed to base.CopyFrom, so ShapeBase state is copied along with the
        // two points.
        base.CopyFrom(b);
    }
}

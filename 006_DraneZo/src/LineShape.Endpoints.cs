/*
 * Holds the start and end points of a line shape made from stylus strokes. The points come from
 * the constructors, from the stylusDown and stylusUp XML elements, or from the setters, and they
 * are carried over on copies.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class LineShape : Shape
{
    private PointF startPoint;
    private PointF endPoint;

    internal LineShape(Document2 aRoot, List<Segment> aTraces, PointF aStylusDown, PointF aStylusUp)
        : base(aRoot, aTraces)
    {
        startPoint = aStylusDown;
        endPoint = aStylusUp;
    }
    internal LineShape(Document2 aRoot, PointF aStylusDown, PointF aStylusUp)
        : base(aRoot, new List<Segment>())
    {
        startPoint = aStylusDown;
        endPoint = aStylusUp;
    }

    internal override void ReadXml(XmlElement xmlElement)
    {
        // Both points are read before base.ReadXml handles the shared shape data.
        startPoint = XmlHelper.GetPointF(xmlElement, "msink:stylusDown", true);
        endPoint = XmlHelper.GetPointF(xmlElement, "msink:stylusUp", true);

        base.ReadXml(xmlElement);
    }

    internal override void Accept(IShapeVisitor aVisitor)
    {
        // Double dispatch: the visitor receives this object as a LineShape.
        aVisitor.Visit(this);
    }

    public PointF GetStartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(PointF aValue)
    {
        startPoint = aValue;
    }

    public PointF GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(PointF aValue)
    {
        endPoint = aValue;
    }

    internal override void ResetState()
    {
        base.ResetState();
    }
    public LineShape Clone()
    {
        return (LineShape)CloneShape(true, _Root);
    }

    internal override ExpressionVisitor Clone(bool aCloneTraces, Document2 aRoot)
    {
        CheckImage();

        // The copy starts with an empty trace list. It then takes either the full traces or only
        // the trace descriptor, followed by the points and base state.
        LineShape aCopy = new LineShape(aRoot, new List<Segment>());
        if (aCloneTraces)
            aCopy.CloneTracesFrom(this);
        else
            aCopy.CloneTraceDescriptorFrom(this);

        aCopy.CopyFrom(this);
        // The copy is left without an XML element even if CopyFrom carried one over.
        aCopy._XmlElement = null;

        return aCopy;
    }

    internal override void CopyFrom(ExpressionVisitor aObj)
    {
        // Throws InvalidCastException when given anything that is not a LineShape.
        LineShape aStroke = (LineShape)aObj;
        startPoint = aStroke.startPoint;
        endPoint = aStroke.endPoint;

        base.CopyFrom(aStroke);
    }
}

/*
 * Holds the four attributes of an arc drawing element, fills them by attribute name through
 * VisitNode, and then either draws the arc or writes it back out. ApplyEntry reads the bounding
 * box as four floats and the start and end points as float pairs. It clamps the box against the
 * value taken from the render context and hands the arc to the draw context. The serializer writes
 * the attributes in a fixed order followed by operator 145, the same number ElementKind formats.
 */
using System.Drawing;

internal sealed class ArcElement : AttributeValue2
{
    private Attribute3 _boundingBox;
    private Attribute3 _startPoint;
    private Attribute3 _endPoint;
    private Attribute3 arcDirection;

    /// <summary>
    /// Draws nothing unless the bounding box, start point and end point are all set; the direction
    /// attribute is optional.
    /// </summary>
    public override void ApplyEntry(RenderContext2 canvasHelper)
    {
        if (_boundingBox != null && _startPoint != null && _endPoint != null)
        {
            float[] startPointData;
            float[] endPointData;

            float[] boundingBoxFloatArray = GetFloatQuad(_boundingBox);
            RectangleF boundingBoxRect = GetClampedRectangle(boundingBoxFloatArray, canvasHelper.__nb905b5d755922750d24dffae());

            startPointData = GetFloatPair(_startPoint);
            endPointData = GetFloatPair(_endPoint);

            // Counterclockwise is the default: only an explicit direction value of 0 sets
            // clockwise, so a missing attribute, a 1 or any other number leaves it false.
            bool clockWise = false;

            if (arcDirection != null)
            {
                int direction = GetIntValue(arcDirection);

                if (direction == 0)
                    clockWise = true;
            }

            ((IDrawContext)(object)canvasHelper.__nb905b5d755922750d24dffae()).DrawImage(boundingBoxRect, new PointF(startPointData[0], startPointData[1]), new PointF(endPointData[0], endPointData[1]), clockWise);
        }
    }

    public override string ElementKind
    {
        get
        {
            return ToHexString(145);
        }
    }

    /// <summary>
    /// Attributes go out before the 145 operator in the order box, start, end, direction, and
    /// WriteAttribute is passed null for any that was never set.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 opStream)
    {
        WriteAttribute(_boundingBox, opStream);
        WriteAttribute(_startPoint, opStream);
        WriteAttribute(_endPoint, opStream);
        WriteAttribute(arcDirection, opStream);

        opStream.godk(145);
    }

    /// <summary>
    /// Each attribute is routed by its name into one slot. A second attribute with the same name
    /// replaces the first, and names other than these four are ignored.
    /// </summary>
    protected internal override void VisitNode(Attribute3 param)
    {
        if (param.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.BoundingBox)
        {
            _boundingBox = param;
            return;
        }
        if (param.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.StartPoint)
        {
            _startPoint = param;
            return;
        }
        if (param.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.EndPoint)
        {
            _endPoint = param;
            return;
        }
        if (param.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.ArcDirection)
        {
            arcDirection = param;
        }
    }
    public Attribute3 GetBoundingBox()
    {
        return _boundingBox;
    }

    public void SetBoundingBox(Attribute3 boundingBox)
    {
        _boundingBox = boundingBox;
    }
    public Attribute3 GetStartPoint()
    {
        return _startPoint;
    }

    public void SetStartPoint(Attribute3 startPoint)
    {
        _startPoint = startPoint;
    }
    public Attribute3 GetEndPoint()
    {
        return _endPoint;
    }

    public void SetEndPoint(Attribute3 endPoint)
    {
        _endPoint = endPoint;
    }
    public Attribute3 GetArcDirection()
    {
        return arcDirection;
    }

    public void SetArcDirection(Attribute3 arcDirection)
    {
        this.arcDirection = arcDirection;
    }
}

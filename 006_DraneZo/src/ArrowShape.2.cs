/*
 * Renders a shape from three attribute nodes (bounding box, start point and end point) that
 * ReadAttribute collects by name, and writes the same three nodes back out. Render converts the
 * box through Annotation2 helpers, using a value from the context, and passes the box and the two
 * points to DrawChord on the context's canvas. ElementCode and the writer method both use element
 * code 151, so the two must change together.
 */
using System.Drawing;
using Aspose.Pcl.Creader.Attr;

internal sealed class ArrowShape : Annotation2 {
    private AttrNode boundingBox;
    private AttrNode startPoint;
    private AttrNode endPoint;

    public override void Render(ContentContext context) {
        // If any of the three nodes is missing, nothing is drawn and no error is raised, so a
        // shape read from incomplete attributes renders nothing.
        if (this.boundingBox != null && this.startPoint != null && this.endPoint != null) {
            float[] sourceArr = Annotation2.bxjk(this.boundingBox);
            System.Drawing.RectangleF rectF = Annotation2.bxjp(sourceArr, context.__nce75b96e32c3ff06a10fb7a5());
            float[] sourceArr2 = Annotation2.bxji(this.startPoint);
            float[] sourceArr3 = Annotation2.bxji(this.endPoint);
            ((IVectorCanvas)(object)context.__nce75b96e32c3ff06a10fb7a5()).DrawChord(rectF, new PointF(sourceArr2[0], sourceArr2[1]), new PointF(sourceArr3[0], sourceArr3[1]), true);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementCode() {
        return Annotation2.bxiy(151);
    }

    public override void __nfcec6870ab2b2b4b1f6f3c35(AttributeWriter writer) {
        Annotation2.bxiz(this.boundingBox, writer);
        Annotation2.bxiz(this.startPoint, writer);
        Annotation2.bxiz(this.endPoint, writer);
        writer.cpqx(151);
    }

    protected internal override void ReadAttribute(AttrNode attribute) {
        // Attributes with other names are ignored, and a repeated name replaces the node stored
        // earlier.
        if (attribute.bvlc() == AttrName.BoundingBox) {
            this.boundingBox = attribute;
        } else if (attribute.bvlc() == AttrName.StartPoint) {
            this.startPoint = attribute;
        } else if (attribute.bvlc() == AttrName.EndPoint) {
            this.endPoint = attribute;
        }
    }

    public AttrNode GetBoundingBox() {
        return this.boundingBox;
    }

    public void SetBoundingBox(AttrNode value) {
        this.boundingBox = value;
    }

    public AttrNode GetStartPoint() {
        return this.startPoint;
    }

    public void SetStartPoint(AttrNode value) {
        this.startPoint = value;
    }

    public AttrNode GetEndPoint() {
        return this.endPoint;
    }

    public void SetEndPoint(AttrNode value) {
        this.endPoint = value;
    }
}

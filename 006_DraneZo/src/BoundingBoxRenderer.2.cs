/*
 * A drawing operator that draws a rounded rectangle from a bounding-box attribute and an
 * ellipse-dimension attribute, and writes both back out ahead of operator code 162. ClassifyChild
 * fills the two fields from incoming attributes, and Render does nothing until both are present.
 */
using System.Drawing;

internal sealed class BoundingBoxRenderer : PclOperator
{
    private IndexedBase boundingBox;
    private IndexedBase ellipseDimension;

    public override void Render(IRenderContext context)
    {
        if (this.boundingBox != null && this.ellipseDimension != null)
        {
            // The rectangle is mapped through the context's compression state before use. radii[0]
            // and radii[1] supply the two corner radii, so the ellipse dimension must hold at
            // least two values.
            RectangleF ellipseBox = PclOperator.TransformRectangle(PclOperator.ToRectangle(this.boundingBox), context.GetCompressionState());
            float[] radii = PclOperator.ToFloatArray(this.ellipseDimension);
            ((IPathRenderer) (object) context.GetCompressionState()).AddRoundRectangle(ellipseBox, radii[0], radii[1], false);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return PclOperator.GetOperatorName(162);
    }

    public override void Write(PclWriter writer)
    {
        PclOperator.WriteAttribute(this.boundingBox, writer);
        PclOperator.WriteAttribute(this.ellipseDimension, writer);
        writer.WriteOperator(162);
    }

    protected internal override void ClassifyChild(IndexedBase attribute)
    {
        // Attributes with any other id are ignored, and a repeated id replaces the attribute
        // stored earlier.
        if (attribute.GetAttributeId() == PclAttribute.BoundingBox)
        {
            this.boundingBox = attribute;
        }
        else
        {
            if (attribute.GetAttributeId() != PclAttribute.EllipseDimension)
            return;
            this.ellipseDimension = attribute;
        }
    }

    public IndexedBase GetBoundingBox()
    {
        return this.boundingBox;
    }

    public void SetBoundingBox(IndexedBase value)
    {
        this.boundingBox = value;
    }

    public IndexedBase GetEllipseDimension()
    {
        return this.ellipseDimension;
    }

    public void SetEllipseDimension(IndexedBase value)
    {
        this.ellipseDimension = value;
    }
}

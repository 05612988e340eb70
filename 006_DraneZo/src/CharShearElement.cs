/*
 * Carries one character-shear attribute. It captures the attribute while visiting attributes,
 * applies it to the render context as a two-value PointF shear, and writes it back followed by the
 * same code 102 that ElementName formats.
 */
using System;
using System.Drawing;

internal sealed class CharShearElement : AttributeValue2
{
    private Attribute3 charShear;

    public override void ApplyEntry(RenderContext2 context)
    {
        // If no attribute was captured, applying this element leaves the context unchanged.
        if (charShear != null)
        {
            float[] pair = AttributeValue2.GetFloatPair(charShear);
            // The first value becomes X and the second becomes Y.
            PointF shear = new PointF(pair[0], pair[1]);
            ((IIndexedCollection)context).__nc6801e9380e9b8c4367ff749().__n16442dc7e14313fae59a50fa(shear);
        }
    }

    public override String ElementName()
    {
        return AttributeValue2.ToHexString(102);
    }

    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 writer)
    {
        AttributeValue2.WriteAttribute(charShear, writer);
        writer.godk(102);
    }

    protected internal override void VisitNode(Attribute3 attribute)
    {
        // Attributes with any other name are ignored, and a later CharShear match overwrites an
        // earlier one.
        if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.CharShear)
        {
            charShear = attribute;
        }
    }

    public Attribute3 GetCharShear()
    {
        return charShear;
    }

    public void SetCharShear(Attribute3 value)
    {
        charShear = value;
    }
}

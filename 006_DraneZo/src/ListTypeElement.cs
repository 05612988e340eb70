/*
 * Reads an element with no child elements. When its record is a NamedRecord2, it prepares an
 * annotation that Draw later sizes, places and colours before handing it to the canvas, after
 * which the default colour is drawn.
 */
using System.Drawing;
using System.Xml;

internal sealed class ListTypeElement : ElementReaderBase
{
    private AnnotationElement annotation;

    internal override string[] GetChildNames()
    {
        return new string[0];
    }

    internal override void ReadAttributes(LoadContext context, XmlNode node)
    {
        NamedRecord2 record = bwga() as NamedRecord2;
        if (record != null)
        {
            annotation = new AnnotationElement(PointF.Empty, string.Empty, SizeF.Empty, true);
            // The flag passed to ffhq is true unless the record's field access is ReadOnly or
            // NonInteractive.
            annotation.ffhq(record.fiyu() != ValueParser.FieldAccess.ReadOnly && record.fiyu() != ValueParser.FieldAccess.NonInteractive);
        }
        base.ReadAttributes(context, node);
    }

    internal override ConfigNode2 CreateInstance()
    {
        return new ListTypeElement();
    }

    internal static string GetElementName()
    {
        return StringTable5.Lookup(-845012465);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetElementName();
    }

    public override void Draw(GroupElement2 defaultColor, GroupElement2 color, Canvas2 contentGenerator, PointF location, SizeF size)
    {
        if (annotation != null)
        {
            annotation.elqj(size);
            annotation.ffhm(location);
            annotation.ffhw(defaultColor);
            NamedRecord2 record = bwga() as NamedRecord2;
            if (record != null)
            {
                bwfx((ColorKey)record.geyb(ColorKey.gpkt()), annotation);
            }
            contentGenerator.fliu(annotation);
        }
        // Runs whether or not an annotation exists, so elements without a NamedRecord2 still get
        // this call.
        contentGenerator.flix(defaultColor);
    }
}

/*
 * Converts AttributeElement objects to and from an attribute set. WriteLabel stores the element's
 * text and position under two keys taken from StringTable5, and ReadLabel rebuilds an element from
 * the same two keys.
 */
using System.Drawing;

internal sealed class LabelConverter : ElementConverter
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetTypeTag()
    {
        return StringTable5.Lookup(-844306543);
    }

    public override bool CanHandle(Element4 element)
    {
        return element is AttributeElement;
    }

    protected override void WriteLabel(Element4 element, ElementWriter2 writer)
    {
        AttributeElement label = (element as AttributeElement);
        writer.GetAttributes().SetString(StringTable5.Lookup(-844739806), label.GetText());
        writer.GetAttributes().SetPoint(StringTable5.Lookup(-844389362), label.GetPosition());
    }

    protected override Element4 ReadLabel(IAttributeSource source)
    {
        string text;
        if (source.TryGetString(StringTable5.Lookup(-844739806), out text))
        {
            PointF pointF;
            if (source.TryGetPoint(StringTable5.Lookup(-844389362), out pointF))
            {
                PointF position = pointF;
                return new AttributeElement(position, text);
            }
        }

        // Null is returned when either the text or the point cannot be read, so callers must
        // expect no element.
        return null;
    }
}

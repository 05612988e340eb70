/// <summary>
/// Block element that writes itself as an object of properties, with a fixed tag name set at
/// construction.
/// </summary>
internal sealed class MarkupElement2 : IBlock
{
    private bool hasWrapper;

    public MarkupElement2(Element6 element, DocumentContext5 context, IBlock parent, DataTarget target) : base(context, parent, target)
    {
        // Only elements whose kind name is Inline get the extra wrapper object in WriteTo.
        if (AttributeAccessor.GetKind(element).Name.Equals(AttributeNames.AttributeNameTable.Inline))
        {
            hasWrapper = true;
        }
        SetTagName(StringTable5.Lookup(-845081430));
    }

    public override void WriteTo(AttributeWriter writer)
    {
        WriteOpening(writer);
        // Matched by PopElement at the end, around everything this element writes.
        writer.PushElement(this);
        writer.BeginObject();
        if (hasWrapper)
        {
            writer.WriteKey(StringTable5.Lookup(-845081423));
            writer.BeginObject();
            writer.WriteProperty(StringTable5.Lookup(-845081273), StringTable5.Lookup(-845081262));
            writer.WriteProperty(StringTable5.Lookup(-845089536), StringTable5.Lookup(-845081245));
            writer.EndObject();
            writer.WriteKey(StringTable5.Lookup(-844753667));
        }
        WriteCommonAttributes(writer);
        // Properties go out in a fixed order: common attributes, style as CSS, children, tag name,
        // then one constant property.
        writer.WriteProperty(StringTable5.Lookup(-845089502), GetStyle().ToCss());
        WriteChildren(writer);
        writer.WriteProperty(StringTable5.Lookup(-845089540), GetTagName());
        writer.WriteProperty(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
        writer.EndObject();
        writer.PopElement();
    }
}

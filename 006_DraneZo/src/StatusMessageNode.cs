/// <summary>
/// Status element whose text is chosen once, in the constructor, from the container's format kind,
/// and which is later written out as attributes.
/// </summary>
internal sealed class StatusMessageNode : ElementBase2
{
    public StatusMessageNode(ContainerElement container, RenderContextInfo info, ElementBase2 parent, RenderOptions options)
        : base(info, parent, options)
    {
        // Each recognised kind maps to its own table string and returns at the first match; any
        // unrecognised kind falls back to the same string as Default.
        AttributeName2 kind = DomAttributes.From(container).Kind;
        if (kind.Equals(FormatCatalog.FormatKind.Default))
        {
            SetText(StringTable2.GetString(936599720));
            return;
        }
        if (kind.Equals(FormatCatalog.FormatKind.Alternate))
        {
            SetText(StringTable2.GetString(936599718));
            return;
        }
        if (kind.Equals(FormatCatalog.FormatKind.Emphasis))
        {
            SetText(StringTable2.GetString(936599740));
            return;
        }
        if (kind.Equals(FormatCatalog.FormatKind.Strong))
        {
            SetText(StringTable2.GetString(936599626));
            return;
        }
        if (kind.Equals(FormatCatalog.FormatKind.Muted))
        {
            SetText(StringTable2.GetString(936599616));
            return;
        }
        if (kind.Equals(FormatCatalog.FormatKind.Highlight))
        {
            SetText(StringTable2.GetString(936599646));
            return;
        }
        SetText(StringTable2.GetString(936599720));
    }

    public override void WriteContent(DocumentWriter2 writer)
    {
        // Start is written and the element pushed before the attributes, then popped after
        // EndAttributes, so that the common, style, class, text and fixed attributes all land
        // inside one attribute block of this element.
        WriteStart(writer);
        writer.PushElement(this);
        writer.BeginAttributes();
        WriteCommonAttributes(writer);
        // The style goes out as a CSS string, and the text attribute carries the value chosen in
        // the constructor.
        writer.WriteAttribute(StringTable2.GetString(936542607), GetStyle().ToCssString());
        WriteClassAttribute(writer);
        writer.WriteAttribute(StringTable2.GetString(936542289), GetText());
        writer.WriteAttribute(StringTable2.GetString(936542283), StringTable2.GetString(936599769));
        writer.EndAttributes();
        writer.PopElement();
    }
}

/// <summary>
/// Serializes and restores a LabelShape. The tab stop is written as an attribute, and the font,
/// lines and text size are written as element values. On reading, each of the four values is
/// applied only when the source reports it present. The create method supplies the empty LabelShape
/// that reading fills in.
/// </summary>
internal sealed class ElementFactory5 : ValueHandlerBase
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override string __na3e2ac46e5dd4e29493e3676()
    {
        return StringTable5.Lookup(-844389181);
    }

    public override bool __n1b14151ffc85ebaef658a2d1(Element4 element)
    {
        return element is LabelShape;
    }

    protected override void __n270cfa85f418548809965f57(SceneElement element, ElementWriter2 writer)
    {
        AttributeWriter2 attributes = writer.elfj();
        string key = StringTable5.Lookup(-844737448);
        attributes.elmt(key, ((LabelShape)element).GetTabStop());
    }

    protected override void __nbef53f6210dbc4754ab35496(SceneElement element, ElementWriter2 writer)
    {
        LabelShape label = element as LabelShape;
        writer.elfj().elmq(StringTable5.Lookup(-844389340), label.GetFont());
        // The lines collection is copied into a fresh array of its current count, so the writer
        // gets a snapshot rather than the live list.
        string[] lines = new string[label.GetLines().Count];
        label.GetLines().CopyTo(lines);
        writer.elfj().elmq(StringTable5.Lookup(-844389164), lines);
        writer.elfj().elmq(StringTable5.Lookup(-844739591), label.GetTextSize());
    }

    protected override void __nc9503ce76e9bf8c06c27609b(SceneElement element, IAttributeSource source)
    {
        LabelShape label = element as LabelShape;
        int tabStop;
        // Each value is optional in the source; a missing one leaves whatever the LabelShape
        // already holds, such as the defaults of a newly created shape.
        if (source.aidn(StringTable5.Lookup(-844737448), out tabStop))
        {
            label.SetTabStop(tabStop);
        }
        System.Collections.Generic.List<string> lines;
        if (source.aieh(StringTable5.Lookup(-844389164), out lines))
        {
            label.SetLines(lines);
        }
        System.Drawing.SizeF textSize;
        if (source.aidw(StringTable5.Lookup(-844739591), out textSize))
        {
            label.SetTextSize(textSize);
        }
        StyledFont font;
        if (source.aief(StringTable5.Lookup(-844389340), out font))
        {
            label.SetFont(font);
        }
    }

    protected override SceneElement __nb74a5c2103bc395af02086ae()
    {
        return new LabelShape();
    }
}

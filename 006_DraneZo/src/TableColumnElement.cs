/// <summary>
/// Exposes a table column element's align, ch, chOff, span, vAlign and width values as properties
/// tagged with DomName attributes, each tied to one NodeKinds.AttributeNames key. Getters read
/// through dqrq with string.Empty as the second argument, and setters write through dqrs, so the
/// properties keep no fields of their own and share the attribute storage inherited from
/// ElementNode4.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("HTMLTableColElement")]
[Config(ElementFlags.Enabled)]
internal sealed class TableColumnElement : ElementNode4
{
    [DomName("align")]
    public string Align
    {
        get { return dqrq(NodeKinds.AttributeNames.fbit, string.Empty); }
        set { dqrs(NodeKinds.AttributeNames.fbit, value); }
    }

    [DomName("ch")]
    public string Ch
    {
        get { return dqrq(NodeKinds.AttributeNames.fblf, string.Empty); }
        set { dqrs(NodeKinds.AttributeNames.fblf, value); }
    }

    [DomName("chOff")]
    public string ChOff
    {
        get { return dqrq(NodeKinds.AttributeNames.fblg, string.Empty); }
        set { dqrs(NodeKinds.AttributeNames.fblg, value); }
    }

    [DomName("span")]
    public int Span
    {
        // Span has only a setter, which hands the integer straight to dqrs under the fbma key.
        set { dqrs(NodeKinds.AttributeNames.fbma, value); }
    }

    [DomName("vAlign")]
    public string VAlign
    {
        get { return dqrq(NodeKinds.AttributeNames.fblm, string.Empty); }
        set { dqrs(NodeKinds.AttributeNames.fblm, value); }
    }

    [DomName("width")]
    public string Width
    {
        get { return dqrq(NodeKinds.AttributeNames.fbik, string.Empty); }
        set { dqrs(NodeKinds.AttributeNames.fbik, value); }
    }
}

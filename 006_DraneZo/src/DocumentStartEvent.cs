/// <summary>
/// Immutable event that marks the start of a document. The constructor stores the anchor, tag
/// collection and implicit flag through private setters, and the accessors only read them back.
/// Accept hands the event to the visitor's Visit overload for this type.
/// </summary>
internal sealed class DocumentStartEvent : ChainItem
{
    private NamedItemCollection tags;

    private jrx anchor;

    private bool isImplicit;

    public DocumentStartEvent(jrx anchorValue, NamedItemCollection tagCollection, bool implicitStart, Triplet startMark, Triplet endMark) : base(startMark, endMark)
    {
        SetAnchor(anchorValue);
        SetTag(tagCollection);
        SetImplicit(implicitStart);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int Count()
    {
        return 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override YamlEventType EventType()
    {
        return YamlEventType.DocumentStart;
    }

    internal NamedItemCollection Tag()
    {
        return tags;
    }

    private void SetTag(NamedItemCollection value)
    {
        tags = value;
    }

    internal jrx Anchor()
    {
        return anchor;
    }

    private void SetAnchor(jrx value)
    {
        anchor = value;
    }

    internal bool IsImplicit()
    {
        return isImplicit;
    }

    private void SetImplicit(bool value)
    {
        isImplicit = value;
    }

    public override string ToString()
    {
        // Only the implicit flag appears in the text; the anchor and tags are left out.
        return string.Format(StringTable5.Lookup(-843754430), IsImplicit());
    }

    public override void Accept(IVisitor4 visitor)
    {
        visitor.Visit(this);
    }
}

/// <summary>
/// Binds an SVG element attribute that may also appear under a second name: the primary name wins
/// when the owner has it, the fallback is used only when the primary is absent and the fallback
/// present, and otherwise the primary is reported. Construction registers the node as pending with
/// its owner, and GetAuthor returns the attribute value.
/// </summary>
internal class FallbackNamedNode<T> : AttributeBinding<SvgElement, T>, ITextMetadata
{
    private string _fallbackName;
    private AttributeKind _kind;

    protected FallbackNamedNode(SvgElement owner, string name, string namespaceUri, string fallbackName, AttributeKind kind)
        : base(owner, name, namespaceUri)
    {
        _fallbackName = fallbackName;
        _kind = kind;
        GetOwner().AddPending(this);
    }

    public override string GetAttributeName()
    {
        string name = base.GetAttributeName();
        if (GetOwner().HasAttribute(name))
        {
            return name;
        }

        if (!string.IsNullOrEmpty(_fallbackName) && GetOwner().HasAttribute(_fallbackName))
        {
            return _fallbackName;
        }

        return name;
    }

    public virtual string GetAuthor()
    {
        return GetAttributeValue();
    }

    public AttributeKind GetInfo()
    {
        return _kind;
    }
}

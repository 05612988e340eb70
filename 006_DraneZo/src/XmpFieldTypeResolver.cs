/// <summary>
/// Resolves an XML node's field type through a chain: each resolver answers when its property
/// matches the node, otherwise hands the node to the resolver set by Merge, and returns Unknown
/// where the chain ends.
/// </summary>
internal sealed class XmpFieldTypeResolver : IXmpFieldNode {
    private readonly IXmpProperty property;
    private IXmpFieldNode next;
    public XmpFieldTypeResolver(IXmpProperty property) {
        if (property == null) {
            throw new System.ArgumentNullException(StringTable2.GetString(734337427));
        }
        this.property = property;
    }
    /// <summary>
    /// Returns the successor set by Merge, not a copy; it stays null until Merge is called.
    /// </summary>
    public IXmpFieldNode Clone() {
        return next;
    }
    /// <summary>
    /// Replaces any earlier successor and returns this resolver.
    /// </summary>
    public IXmpFieldNode Merge(IXmpFieldNode node) {
        next = node;
        return this;
    }
    public DraneZo.XmpFieldType Resolve(System.Xml.XmlNode node) {
        if (property != null && property.Matches(node)) {
            return property.GetFieldType();
        }
        if (Clone() != null) {
            return Clone().Resolve(node);
        }
        return DraneZo.XmpFieldType.Unknown;
    }
}

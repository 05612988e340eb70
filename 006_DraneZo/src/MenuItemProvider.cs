/// <summary>
/// Selects elements from a document with a decoded selector and reports each one that lacks all
/// three checked attributes and whose reference attribute is empty or names no element in the
/// document. Each match becomes an EncodingSource carrying this provider, its description and the
/// wrapped element. The constructor passes the provider's identifiers to the base class and sets
/// its title and two tags.
/// </summary>
internal sealed class MenuItemProvider : ProviderBase3, IDescriptorProvider {
    public MenuItemProvider() : base(StringDecoder2.GetString(1580490702), StringDecoder2.GetString(1580490688)) {
        SetTitle(StringDecoder2.GetString(1580490730));
        SetTags(new string[]{StringDecoder2.GetString(1580485409), StringDecoder2.GetString(1580669134)});
    }
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document) {
        System.Collections.Generic.List<EncodingSource> result = new System.Collections.Generic.List<EncodingSource>();
        NodeList4 nodes = document.QuerySelectorAll(StringDecoder2.GetString(1580490356));
        foreach (DomElement element in System.Linq.Enumerable.Select<Node4, DomElement>((System.Collections.Generic.IEnumerable<Node4>)nodes, node => node as DomElement)) {
            bool noFirst = string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580653315)));
            bool noSecond = string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580717654)));
            bool noThird = string.IsNullOrEmpty(element.GetAttribute(StringDecoder2.GetString(1580490266)));
            string reference = element.GetAttribute(StringDecoder2.GetString(1580490277));
            // A reference counts as unresolved when it is empty or GetElementById finds nothing
            // for it, so a value naming a missing id still qualifies.
            bool unresolved = string.IsNullOrEmpty(reference);
            if (!unresolved) {
                unresolved = document.GetElementById(reference) == null;
            }
            // All four conditions must hold; any one non-empty attribute or a reference that
            // resolves excludes the element.
            if (noFirst && noSecond && noThird && unresolved) {
                result.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(element)));
            }
        }
        return result;
    }
}

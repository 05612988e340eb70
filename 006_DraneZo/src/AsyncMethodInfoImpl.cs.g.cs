internal sealed class AttributeWriter3 : INodeTreeEditor {
    public void ReplaceNode(Node4 node, Node4 replacement) {
        LinkElement2 link = node as LinkElement2;
        if (link != null) {
            LinkElement2.LinkRelHelper.ApplyRel(link, null);
        }
    }
    public void RemoveNode(Node4 node) {
        LinkElement2 link = node as LinkElement2;
        if (link != null) {
            string rel = Accessors.GetAttribute(link, Config2.CatalogKeys.Rel);
            LinkElement2.LinkRelHelper.ApplyRel(link, rel);
        }
    }
    public void InsertNode(Node4 node, Node4 reference, DomDocument document, bool notify) {
    }
    public void BindNode(Node4 node, DomDocument document) {
    }
    public void UnbindNode(Node4 node) {
    }
}

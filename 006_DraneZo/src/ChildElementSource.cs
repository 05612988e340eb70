internal sealed partial class ChildElementSource : ElementSource {
    /// <summary>
    /// The root is the document's root element here, or the given element in the second
    /// constructor.
    /// </summary>
    internal ChildElementSource(XmlSourceDocument document) : base(document) {
        rootElement = document.RootElement;
    }
    internal ChildElementSource(XmlSourceElement element) : base(element.OwnerDocument) {
        rootElement = element;
    }
    internal override System.Collections.Generic.IEnumerable<ElementNode> CreateChildElements(ElementContext context, ElementSource parent) {
        // Yields exactly one node, wrapping the stored root under the caller's parent; context is
        // not used.
        ElementNode[] nodes = new ElementNode[1];
        nodes[0] = new SourceElementNode(rootElement, parent);
        return nodes;
    }
}

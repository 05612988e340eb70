/// <summary>
/// Builds parser tree nodes through static methods that keep no state, each choosing one concrete
/// class and passing it a name, options, children or a value. Create methods take an explicit name,
/// Wrap methods take only options, and CreateNamed methods read the name from
/// options.dxxk().TagName. ResolveChild, ResolveTagChild and ResolveNode derive fresh options. They
/// fetch a child element through the ParserState5 reader, attach it to its parent and clone the
/// options for it. CreateAttributeFor and ConvertToKind run that chain before constructing, and
/// ConvertToKind then hands the children to the new node through Extent.
/// </summary>
internal sealed class ElementFactory10 {
    /// <summary>
    /// LabeledNode also comes from WrapElement and from ConvertToKind with NodeKind8.Labeled, so
    /// its constructors back three entry points.
    /// </summary>
    public static Element8 CreateElement(string name, NodeOptions options, ElementNode5.ChildList children) {
        return new LabeledNode(name, options, children);
    }

    public static CommentWrapper CreateComment(string name, NodeOptions options, ElementNode5.ChildList children) {
        return new FlaggedNode2(name, options, children);
    }

    public static IRangeSettings CreateText(string name, NodeOptions options, ElementNode5.ChildList children) {
        return new ShapeBase3(name, options, children);
    }

    /// <summary>
    /// Unlike the other Create methods, an attribute takes a string value rather than a child list.
    /// </summary>
    public static IStyleSettings CreateAttribute(string name, NodeOptions options, string value) {
        return new CasedTextElement(name, options, value);
    }

    /// <summary>
    /// The tag name comes from the element's own options, but the options passed on come from
    /// ResolveNode. The attribute therefore keeps the element's tag name while being bound to a
    /// child element fetched from state.
    /// </summary>
    public static IStyleSettings CreateAttributeFor(IPropertySet element, string value, ParserState5 state) {
        string tagName = element.Style().dxxk().TagName;
        NodeOptions options = ResolveNode(element.Style(), state);
        return new CasedTextElement(tagName, options, value);
    }

    internal static IPageList CreateReader(RequestOptions request, NodeOptions options) {
        return new ResourceContext4(request, options);
    }

    internal static IInputSource2 CreateDeclaration(string name, NodeOptions options) {
        return new NamedResource2(name, options);
    }

    /// <summary>
    /// Every class built by the Wrap methods also has a case in ConvertToKind. Wrap uses the given
    /// options as they are, while ConvertToKind first derives new options through ResolveNode and
    /// then adds children.
    /// </summary>
    internal static IPropertySet WrapElement(NodeOptions options) {
        return new LabeledNode(options);
    }

    internal static IPropertySet WrapComment(NodeOptions options) {
        return new FlaggedNode2(options);
    }

    internal static IPropertySet WrapText(NodeOptions options) {
        return new FlaggedMarker(options);
    }

    internal static IPropertySet WrapCData(NodeOptions options) {
        return new FilterGroup(options);
    }

    internal static IPropertySet WrapEntity(NodeOptions options) {
        return new UnitKindProvider(options);
    }

    internal static IPropertySet WrapAttribute(NodeOptions options) {
        return new ContentCapabilities(options);
    }

    internal static IPropertySet WrapDocument(NodeOptions options) {
        return new FlaggedElement(options);
    }

    internal static IPropertySet WrapFragment(NodeOptions options) {
        return new QueryContext(options);
    }

    internal static IPropertySet WrapProcessing(NodeOptions options) {
        return new NodeGroup2(options);
    }

    internal static IPropertySet WrapDeclarationNode(NodeOptions options) {
        return new ShapeStyleAdapter(options);
    }

    internal static IPropertySet WrapDocType(NodeOptions options) {
        return new KnownTypesProvider(options);
    }

    internal static IPropertySet WrapNotation(NodeOptions options) {
        return new FlagProvider(options);
    }

    internal static IPropertySet WrapEntityRef(NodeOptions options) {
        return new MarkdownRenderSettings(options);
    }

    internal static IPropertySet WrapWhitespace(NodeOptions options) {
        return new FinalNode(options);
    }

    internal static IPropertySet WrapXmlDeclaration(NodeOptions options) {
        return new PageKindProvider(options);
    }

    /// <summary>
    /// Callers pass no separate name because it is taken from options.dxxk().TagName.
    /// CreateNamedContainer does the same for OffsetElement.
    /// </summary>
    public static IPropertySet CreateNamedElement(NodeOptions options, FilterPrimitive primitive) {
        return new MovableNode(options.dxxk().TagName, options, primitive);
    }

    public static IPropertySet CreateNamedContainer(NodeOptions options, FilterPrimitive primitive) {
        return new OffsetElement(options.dxxk().TagName, options, primitive);
    }

    /// <summary>
    /// The lookup name is the parent's TagName with a decoded suffix appended. The suffix is the
    /// same on every call, so a given parent tag always requests the same child name.
    /// </summary>
    public static Element6 ResolveTagChild(Element6 parent, ParserState5 state) {
        return ResolveChild(parent, parent.TagName + StringDecoder2.GetString(1580287962), state);
    }

    public static Element6 ResolveChild(Element6 parent, string name, ParserState5 state) {
        // The reader's epvf supplies the element for that name. It is parented to parent before
        // being returned, so callers receive a child that is already attached.
        Element6 child = state.GetReader().epvf(name);
        Node4.NodeAccess.SetParent(child, parent);
        return child;
    }

    /// <summary>
    /// Takes the element behind options through dxxk(), fetches and attaches its tag child, then
    /// returns options cloned for that child with the state's resolver. CreateAttributeFor and
    /// ConvertToKind use this clone rather than the options passed in.
    /// </summary>
    public static NodeOptions ResolveNode(NodeOptions options, ParserState5 state) {
        return options.CloneForElement(ResolveTagChild(options.dxxk(), state), state.GetResolver());
    }

    public static IPropertySet ConvertToKind(NodeKind8 kind, IPropertySet source, ElementNode5.ChildList children, ParserState5 state) {
        NodeOptions options = ResolveNode(source.Style(), state);
        IPropertySet result = null;
        // Each listed NodeKind8 member selects one class built from the resolved options. A kind
        // with no case leaves result null, and the Extent call below then throws
        // NullReferenceException.
        switch (kind) {
            case NodeKind8.Labeled:
                result = new LabeledNode(options);
                break;

            case NodeKind8.Empty:
                result = new EmptyMarker(options);
                break;

            case NodeKind8.Offset:
                result = new OffsetElement(options);
                break;

            case NodeKind8.Flag:
                result = new FlagProvider(options);
                break;

            case NodeKind8.Layout:
                result = new LayoutAdapter(options);
                break;

            case NodeKind8.FlaggedMarker:
                result = new FlaggedMarker(options);
                break;

            case NodeKind8.FlaggedNode:
                result = new FlaggedNode2(options);
                break;

            case NodeKind8.Markdown:
                result = new MarkdownRenderSettings(options);
                break;

            case NodeKind8.Movable:
                result = new MovableNode(options);
                break;

            case NodeKind8.UnitKind:
                result = new UnitKindProvider(options);
                break;

            case NodeKind8.Shape:
                result = new ShapeBase3(options);
                break;

            case NodeKind8.Traversal:
                result = new NodeTraversal(options);
                break;

            case NodeKind8.FilterGroup:
                result = new FilterGroup(options);
                break;

            case NodeKind8.KnownTypes:
                result = new KnownTypesProvider(options);
                break;

            case NodeKind8.ShapeStyle:
                result = new ShapeStyleAdapter(options);
                break;

            case NodeKind8.Query:
                result = new QueryContext(options);
                break;

            case NodeKind8.Group:
                result = new NodeGroup2(options);
                break;

            case NodeKind8.Capabilities:
                result = new ContentCapabilities(options);
                break;

            case NodeKind8.FlaggedElement:
                result = new FlaggedElement(options);
                break;

            case NodeKind8.CasedText:
                result = new CasedTextElement(options);
                break;

            case NodeKind8.Final:
                result = new FinalNode(options);
                break;

            case NodeKind8.PageKind:
                result = new PageKindProvider(options);
                break;
        }

        // Children are attached only after construction, since every constructor in the switch
        // takes just options.
        result.Extent(children);
        return result;
    }
}

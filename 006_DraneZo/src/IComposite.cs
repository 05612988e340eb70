/// <summary>
/// Page node that also exposes a root array, named children and a child container.
/// </summary>
internal interface IComposite : IPageNode, IElementStyle2, IGraphicsNode, IDocumentNode, INodeBase
{
    IPdfArray GetRoot2();
    INamedNodeCollection GetNamedChildren();
    IPdfContainer GetChildren3();
}

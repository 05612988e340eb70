/// <summary>
/// Resolves styles and elements by string for a child node, gets an element's style holder and
/// applies a style sheet.
/// </summary>
internal interface IStyleResolver3
{
    INodeList3 ResolveStyle(string p0, ChildNode p1);

    IElementNode ResolveElement(string p0, ChildNode p1);

    IStyleHolder2 GetStyleHolder(IElementNode p0);

    void ApplyStyle(ICssStyleSheet p0, string p1);
}

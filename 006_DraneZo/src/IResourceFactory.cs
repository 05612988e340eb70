/// <summary>
/// Selector-driven operations that build node lists, open, match and replace elements, resolve
/// resources, and bind style sheets by name.
/// </summary>
internal interface IResourceFactory
{
    NodeList4 Create(string selector, Node4 node);

    Element6 Open(string selector, Node4 node);

    bool Matches(string selector, Element6 element);

    Element6 Replace(string selector, Element6 element);

    ResolvedResource Resolve(Element6 element);

    void Bind(StyleSheet sheet, string name);
}

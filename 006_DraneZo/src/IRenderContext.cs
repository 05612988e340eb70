/// <summary>
/// Takes a style resolver through Initialize and returns shapes, paths and pens for each element, a
/// default pen, and mutation state.
/// </summary>
internal interface IRenderContext
{
    void Initialize(IStyleResolver3 resolver);

    HostElement GetShape(Element6 element);

    HostElement GetPath(Element6 element);

    Node4.NodeMutationEvents GetState();

    ResolvedDescriptor GetDefaultPen();

    ResolvedDescriptor GetPen(Element6 element);
}

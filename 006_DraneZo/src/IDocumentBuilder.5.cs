/// <summary>
/// Document building contract: add items, create nodes or leaves from a Context, and read the mode
/// and render state.
/// </summary>
internal interface IDocumentBuilder
{
    void Add(buq item);
    ttz CreateNode(Context context);
    ttz CreateLeaf(Context context);
    ChildNode.lau GetMode();
    IRenderState GetContext();
    IRenderState GetContext(Context context);
}

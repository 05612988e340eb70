/// <summary>
/// Node contract with a settable long start and end, a length and offset, an empty check, a
/// settable next link, a parent collection, child lookup by index and depth, and Detach.
/// </summary>
internal interface IDocumentNode3 : IDocumentNode, INodeBase
{
    long GetStart();
    void SetStart(long start);
    long GetEnd();
    void SetEnd(long end);
    long GetLength();
    IBinaryReader GetStyle3();
    bool GetIsEmpty();
    INamedNodeCollection GetParent5();
    long GetOffset();
    IGraphicsNode GetChild(int index, int depth);
    INamedNodeCollection GetNext();
    void SetNext(INamedNodeCollection next);
    void Detach();
}

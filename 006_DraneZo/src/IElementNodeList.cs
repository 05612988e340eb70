/// <summary>
/// Declares a resizable list of IElementNode2 items, indexed by long, with index-array export.
/// </summary>
internal interface IElementNodeList
{
    int GetCount();

    IElementNode2 this[long index]
    {
        get;
    }

    int[] ToIndexArray();

    IElementNode2 GetFirst();

    void Append(IElementNode2 node);

    void Resize(int size);

    void Clear();
}

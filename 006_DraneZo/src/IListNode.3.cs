/// <summary>
/// PDF list node with next and previous neighbours, first, last and empty flags, an index, a count
/// and its list.
/// </summary>
internal interface IListNode : IPdfObject, IKeyedSource
{
    IPdfObject GetNext();

    bool IsFirst();
    void SetFirst(bool first);

    IPoint GetList();

    int GetIndex();

    int GetCount();

    IPdfObject GetPrevious();

    void SetPrevious(IPdfObject previous);

    bool IsEmpty();
    void SetEmpty(bool empty);

    bool IsLast();
}

/// <summary>
/// Store with an open flag, a settable head, a tail, a loy key and an IDocumentFactory meta.
/// Replace swaps in an ObjectValue and returns one. Store takes an owner, a key and an ObjectValue
/// array together.
/// </summary>
internal interface IItemStore
{
    bool IsOpen();

    ObjectValue GetHead();

    void SetHead(ObjectValue value);

    loy GetKey();

    IDocumentFactory GetMeta();

    ObjectValue GetTail();

    ObjectValue Replace(ObjectValue value);

    void Store(uui owner, loy key, ObjectValue[] values);
}

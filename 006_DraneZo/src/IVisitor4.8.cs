/// <summary>
/// Takes an IndexedCallback through its single Accept method.
/// </summary>
internal interface IVisitor4
{
    void Accept(IndexedCallback callback);
}

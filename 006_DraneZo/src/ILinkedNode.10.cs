/// <summary>
/// Binary payload linked to a next and a previous node, with Link and a settable linked flag.
/// </summary>
internal interface ILinkedNode : IBinaryPayload
{
    ILinkedNode GetNext();
    ILinkedNode GetPrevious();
    void Link(ILinkedNode p0);
    bool IsLinked();
    void SetLinked(bool p0);
}

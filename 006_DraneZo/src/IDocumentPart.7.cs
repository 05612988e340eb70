/// <summary>
/// Document part that can be prepared and that reports a long id and its owner.
/// </summary>
internal interface IDocumentPart
{
    void Prepare();
    long GetId();
    PartOwner GetOwner();
}

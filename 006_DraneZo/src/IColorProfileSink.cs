/// <summary>
/// Receives an IVisitor5 through its single SetProfile operation.
/// </summary>
internal interface IColorProfileSink
{
    void SetProfile(IVisitor5 visitor);
}

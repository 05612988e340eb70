/// <summary>
/// Links nodes both ways through previous and next references, and accepts an IRenderVisitor.
/// </summary>
internal interface ILinkedNode2
{
    ILinkedNode2 GetPrevious();
    void SetPrevious(ILinkedNode2 value);
    ILinkedNode2 GetNext();
    void SetNext(ILinkedNode2 value);
    void Accept(IRenderVisitor visitor);
}

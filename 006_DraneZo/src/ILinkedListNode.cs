/// <summary>
/// Doubly linked node whose next and previous links are set separately, so callers must update both
/// sides; it also carries an owning handler.
/// </summary>
internal interface ILinkedListNode {
ILinkedListNode GetNext();
void SetNext(ILinkedListNode node);
ILinkedListNode GetPrevious();
void SetPrevious(ILinkedListNode node);
void SetOwner(IHandler3 owner);
}

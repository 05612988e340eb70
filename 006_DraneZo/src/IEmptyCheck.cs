/// <summary>
/// Reports empty and full states, an owning collection and an index that may be absent.
/// </summary>
internal interface IEmptyCheck {
    bool IsEmpty();
    bool IsFull();
    INamedNodeCollection GetOwner();
    System.Nullable<int> GetIndex();
}

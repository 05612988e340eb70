/// <summary>
/// Contract for objects that can report whether they are empty.
/// </summary>
internal interface IEmptyCheck
{
    bool IsEmpty();
}

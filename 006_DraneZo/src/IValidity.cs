/// <summary>
/// Contract for objects that can report whether they are valid.
/// </summary>
internal interface IValidity
{
    bool IsValid();
}

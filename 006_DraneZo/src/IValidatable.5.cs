/// <summary>
/// Reports whether the object is currently valid.
/// </summary>
internal interface IValidatable
{
    bool IsValid();
}

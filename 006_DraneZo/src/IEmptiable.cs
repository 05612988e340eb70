/// <summary>
/// Reports whether the implementer currently holds nothing.
/// </summary>
internal interface IEmptiable
{
    bool IsEmpty();
}

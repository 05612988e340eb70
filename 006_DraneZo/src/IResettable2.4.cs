/// <summary>
/// Two parameterless operations, Reset and Clear, neither returning a value.
/// </summary>
interface IResettable2
{
    void Reset();
    void Clear();
}

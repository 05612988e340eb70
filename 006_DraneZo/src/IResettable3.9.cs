/// <summary>
/// One parameterless Reset method with no return value.
/// </summary>
internal interface IResettable3
{
    void Reset();
}

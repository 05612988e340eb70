/// <summary>
/// Single-member contract with a parameterless Reset that returns nothing.
/// </summary>
internal interface IResettable2
{
    void Reset();
}

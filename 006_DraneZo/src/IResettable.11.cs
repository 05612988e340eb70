/// <summary>
/// Single parameterless Reset method that returns nothing.
/// </summary>
internal interface IResettable
{
    void Reset();
}

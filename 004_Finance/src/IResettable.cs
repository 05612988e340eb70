/// <summary>
/// Single-method contract: Reset2 takes no arguments and returns nothing.
/// </summary>
internal interface IResettable
{
    void Reset2();
}

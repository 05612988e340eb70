/// <summary>
/// Reset takes no arguments and returns nothing.
/// </summary>
internal interface IResettable
{
    void Reset();
}

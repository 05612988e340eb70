/// <summary>
/// Offers a single Reset operation with no arguments.
/// </summary>
internal interface IResettable2
{
    void Reset();
}

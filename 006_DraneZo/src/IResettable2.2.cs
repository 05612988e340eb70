/// <summary>
/// A single Reset operation with no arguments and no result.
/// </summary>
internal interface IResettable2
{
    void Reset();
}

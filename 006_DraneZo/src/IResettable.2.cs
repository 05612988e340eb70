/// <summary>
/// Declares one Reset operation.
/// </summary>
internal interface IResettable
{
    void Reset();
}

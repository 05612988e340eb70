/// <summary>
/// Resets state and offers a second flush operation, Flush2.
/// </summary>
internal interface IResettable
{
    void Reset();
    void Flush2();
}

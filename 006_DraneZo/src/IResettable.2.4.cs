/// <summary>
/// Resets state through a single Reset method.
/// </summary>
interface IResettable
{
    void Reset();
}

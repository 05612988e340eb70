/// <summary>
/// Exposes a single parameterless Reset method.
/// </summary>
internal interface IResettable
{
    void Reset();
}

/// <summary>
/// Exposes a single parameterless Reset method.
/// </summary>
internal interface IResettable4
{
    void Reset();
}

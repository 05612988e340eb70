/// <summary>
/// Exposes a single parameterless Reset method returning nothing.
/// </summary>
internal interface IResettable4
{
    void Reset();
}

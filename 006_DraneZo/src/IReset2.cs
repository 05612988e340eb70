/// <summary>
/// A single parameterless Reset method.
/// </summary>
internal interface IReset2
{
    void Reset();
}

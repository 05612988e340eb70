/// <summary>
/// Declares a single parameterless Reset method.
/// </summary>
internal interface IResettable2
{
    void Reset();
}

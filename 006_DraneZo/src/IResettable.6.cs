/// <summary>
/// A single parameterless Reset method.
/// </summary>
interface IResettable
{
    void Reset();
}

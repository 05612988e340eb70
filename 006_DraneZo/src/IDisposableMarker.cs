/// <summary>
/// A single Reset method that takes no arguments and returns nothing.
/// </summary>
internal interface IDisposableMarker
{
    void Reset();
}

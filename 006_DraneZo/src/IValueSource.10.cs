/// <summary>
/// Exposes a HasValue check, the Current value of type T, and Reset.
/// </summary>
internal interface IValueSource<T>
{
    bool HasValue();
    T Current();
    void Reset();
}

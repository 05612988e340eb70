/// <summary>
/// Generic holder that reports whether it has a value, returns it, and resets.
/// </summary>
internal interface IHolder<T>
{
    bool HasValue();
    T GetValue();
    void Reset();
}

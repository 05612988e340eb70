/// <summary>
/// Optional value holder that can report whether it has a value, return it, or reset.
/// </summary>
internal interface IResettable<T>
{
    bool HasValue();
    T GetValue();
    void Reset();
}

/// <summary>
/// Optional value holder with a HasValue check, a GetValue read and a Reset.
/// </summary>
internal interface IValueSlot<T>
{
    bool HasValue();
    T GetValue();
    void Reset();
}

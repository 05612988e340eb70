/// <summary>
/// Generic cell holding a value and a separate default, each with its own has-check, plus a count,
/// a capacity and Reset.
/// </summary>
internal interface IValueCell<T>
{
    bool HasValue();
    T GetValue();
    bool HasDefault();
    T GetDefault();
    int GetCount();
    int GetCapacity();
    void Reset();
    void SetValue(T value);
    void SetDefault(T value);
}

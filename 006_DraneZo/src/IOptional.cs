/// <summary>
/// Optional T holder: query whether a value is present, read the value, or clear it.
/// </summary>
internal interface IOptional<T>
{
    bool HasValue();
    T GetValue();
    void Clear();
}

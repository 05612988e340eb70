/// <summary>
/// Optional value holder: test for presence, read the value, or clear it.
/// </summary>
internal interface IOptionalValue<T>
{
    bool HasValue();

    T GetValue();

    void Clear();
}

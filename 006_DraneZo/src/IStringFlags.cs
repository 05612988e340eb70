/// <summary>
/// Reports enabled and read-only state and accepts a prefix and a suffix string.
/// </summary>
internal interface IStringFlags
{
    bool IsEnabled();

    bool IsReadOnly();

    void SetPrefix(string prefix);

    void SetSuffix(string suffix);
}

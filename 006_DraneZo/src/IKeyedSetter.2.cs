/// <summary>
/// Assigns a value either by integer position or by string key, with one overload for each.
/// </summary>
internal interface IKeyedSetter
{
    void Set(int index, nqz value);
    void Set(string key, nqz value);
}

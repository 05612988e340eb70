/// <summary>
/// Indexed string table with a count, a name, value and key per index, and lookup by index or by
/// key.
/// </summary>
internal interface IStringTable
{
    int GetCount();
    string GetName(int index);
    string GetValue(int index);
    string GetKey(int index);
    string Lookup(int index);
    string Lookup(string key);
}

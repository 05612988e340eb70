/// <summary>
/// Declares a string table with count, index lookups and name-to-key lookup.
/// </summary>
internal interface IStringTable
{
    int GetCount();
    string GetName(int index);
    string GetDescription(int index);
    string GetValue(int index);
    string GetKey(int index);
    string GetKey(string name);
}

/// <summary>
/// Indexed lookup of keys, values and names alongside GetCount, plus localized text by int id or by
/// string key.
/// </summary>
internal interface IResourceKeys
{
    int GetCount();
    string GetKeyAt(int index);
    string GetValueAt(int index);
    string GetNameAt(int index);
    string GetLocalized(int id);
    string GetLocalized(string key);
}

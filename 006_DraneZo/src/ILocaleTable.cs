/// <summary>
/// Indexed table of entries with codes, labels, descriptions and names.
/// </summary>
internal interface ILocaleTable
{
    int GetCount();

    string GetItemCode(int p0);

    string GetLabel(int p0);

    string GetDescription(int p0);

    string GetItemName(int p0);

    string GetItemName(string p0);
}

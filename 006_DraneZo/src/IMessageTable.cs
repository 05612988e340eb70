/// <summary>
/// Holds an indexed table of strings with item, title, description and format lookups; formats can
/// also be found by name.
/// </summary>
internal interface IMessageTable
{
    int GetCount();

    string GetItem(int index);

    string GetTitle(int index);

    string GetDescription(int index);

    string GetFormat(int index);

    string GetFormat(string name);
}

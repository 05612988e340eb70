/// <summary>
/// Indexed table with a name, value, description and text at each position, plus text lookup by
/// name.
/// </summary>
internal interface ITextTable
{
    int GetCount();

    string GetNameAt(int index);

    string GetValueAt(int index);

    string GetDescriptionAt(int index);

    string GetTextAt(int index);

    string FindText(string name);
}

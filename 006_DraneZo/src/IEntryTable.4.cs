/// <summary>
/// Entry table readable by position, with entry lookup also by name.
/// </summary>
internal interface IEntryTable
{
    int GetCount();
    string GetNameAt(int index);
    string GetSymbolAt(int index);
    string GetDescriptionAt(int index);
    string GetEntry(int index);
    string GetEntry(string name);
}

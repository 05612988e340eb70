/// <summary>
/// Table with a name, a title, a key name and a row count. Its profiles are read by int index
/// through an indexer exposed as Profiles, or by column name.
/// </summary>
internal interface ITable {
    string GetName();
    string GetTitle();
    string GetKeyName();
    int GetRowCount();
    [System.Runtime.CompilerServices.IndexerName("Profiles")]
    IProfileInfo this[int index] {
        get;
    }
    IProfileInfo GetColumn(string name);
}

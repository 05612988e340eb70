/// <summary>
/// Indexed string list with an int indexer, provider add, remove and insert methods, plus
/// GetXByteArray returning bytes.
/// </summary>
internal interface ILocalizedStrings
{
    string GetElementProvider(int index);

    void AddProvider(string provider, int index);

    void RemoveElementProvider(string provider);

    void InsertElementProvider(int provider);

    string this[int index]
    {
        get;
        set;
    }

    byte[] GetXByteArray();
}

internal interface IStringList2
{
    string GetString(int index);

    /// <summary>
    /// SetString takes the value before the index.
    /// </summary>
    void SetString(string value, int index);

    void Add(string value);

    void RemoveAt(int index);

    [System.Runtime.CompilerServices.IndexerName("Strings")]
    string this[int index]
    {
        get;
        set;
    }

    byte[] GetBytes();
}

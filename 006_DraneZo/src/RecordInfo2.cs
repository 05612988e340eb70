/// <summary>
/// Holds a source mode, a key string, a path string and an options value behind plain get and set
/// pairs, with no checks on any of them.
/// </summary>
internal sealed class RecordInfo2
{
    private Mode4 source;

    private string key;

    private string path;

    private abqr options;

    public RecordInfo2()
    {
        SetOptions(default(abqr));
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so options is reset to its default before the
    /// three given values are stored as given, nulls included.
    /// </summary>
    public RecordInfo2(Mode4 source, string key, string path) : this()
    {
        SetSource(source);
        SetKey(key);
        SetPath(path);
    }

    public Mode4 GetSource()
    {
        return source;
    }

    public void SetSource(Mode4 value)
    {
        source = value;
    }

    public string GetKey()
    {
        return key;
    }

    public void SetKey(string value)
    {
        key = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public abqr GetOptions()
    {
        return options;
    }

    public void SetOptions(abqr value)
    {
        options = value;
    }
}

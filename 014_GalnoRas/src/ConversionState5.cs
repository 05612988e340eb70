/// <summary>
/// Holds mutable per-conversion values: an offset, a length, a file name and a ConvertedItemList of
/// settings, each exposed through a Get/Set pair. The settings start as a new list; offset and
/// length start at zero and the file name at null.
/// </summary>
internal sealed class ConversionState5
{
    private long _offset;
    private string _fileName;
    private ConvertedItemList _settings;
    private long _length;

    public ConversionState5()
    {
        _settings = new ConvertedItemList();
    }

    public long GetOffset()
    {
        return _offset;
    }

    public void SetOffset(long value)
    {
        _offset = value;
    }

    public string GetFileName()
    {
        return _fileName;
    }

    public void SetFileName(string value)
    {
        _fileName = value;
    }

    public ConvertedItemList GetSettings()
    {
        return _settings;
    }

    public void SetSettings(ConvertedItemList value)
    {
        _settings = value;
    }

    public long GetLength()
    {
        return _length;
    }

    public void SetLength(long value)
    {
        _length = value;
    }
}

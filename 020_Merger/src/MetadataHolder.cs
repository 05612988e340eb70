/// <summary>
/// Mutable holder for a text value and a byte array. Each getter returns the reference its setter
/// stored, or null until that setter is called.
/// </summary>
internal sealed class MetadataHolder
{
    private string _text;
    private byte[] _data;

    public MetadataHolder()
    {
    }

    internal string GetText()
    {
        return this._text;
    }

    internal void SetText(string value)
    {
        this._text = value;
    }

    internal byte[] GetData()
    {
        return this._data;
    }

    internal void SetData(byte[] value)
    {
        this._data = value;
    }
}

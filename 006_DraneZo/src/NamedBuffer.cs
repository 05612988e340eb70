/// <summary>
/// Bundles a text value with optional code and adjustment arrays; every constructor stores the same
/// string as both Key and Text, and arrays not passed in are left null.
/// </summary>
internal struct NamedBuffer
{
    public string Key;

    public string Text;

    public uint[] Codes;

    public float[] Adjustments;

    public NamedBuffer(string text)
    {
        Key = text;
        Codes = null;
        Text = text;
        Adjustments = null;
    }

    public NamedBuffer(string text, uint[] codes)
    {
        Key = text;
        Codes = codes;
        Text = text;
        Adjustments = null;
    }

    public NamedBuffer(string text, uint[] codes, float[] adjs)
    {
        Key = text;
        Codes = codes;
        Text = text;
        Adjustments = adjs;
    }
}

/*
 * Holds text taken from input after its first character. When written, it sets on the render
 * context the Encoding that CharsetMapper returns for that text.
 */
using System.Text;

internal sealed class TextToken : ValueBase3
{
    private string text;

    public override string TypeTag
    {
        get { return StringTable5.Lookup(-844758401); }
    }

    public string Text()
    {
        return text;
    }

    public void Text(string value)
    {
        text = value;
    }

    /// <summary>
    /// Empty input throws ArgumentOutOfRangeException, and a one-character input leaves the text
    /// empty; the result is always 0.
    /// </summary>
    public override int ParseText(string value)
    {
        text = value.Substring(1);
        return 0;
    }

    public override void WriteTo(RenderContext2 context)
    {
        Encoding encoding = CharsetMapper.GetEncoding(text);
        context.SetEncoding(encoding, true);
    }

    public override string ToString()
    {
        return ValueBase3.Prefix + StringTable5.Lookup(-844758401) + text;
    }
}

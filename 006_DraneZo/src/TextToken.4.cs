/// <summary>
/// A closed set of twelve text tokens, each wrapping a string read from the string table when the
/// class initializes; the private constructor prevents other instances. ToString returns the
/// wrapped text. FormatWith uses the text as a composite format string. Because string[] converts
/// to object[], the array's elements fill the placeholders; for example, text "{0}-{1}" with {"a",
/// "b"} gives "a-b". A placeholder index past the array throws FormatException.
/// </summary>
internal sealed class TextToken
{
    private readonly string text;

    private TextToken(string text)
    {
        this.text = text;
    }

    public static readonly TextToken Token01 = new TextToken(StringTable2.GetString(734014329));
    public static readonly TextToken Token02 = new TextToken(StringTable2.GetString(734014246));
    public static readonly TextToken Token03 = new TextToken(StringTable2.GetString(734013643));
    public static readonly TextToken Token04 = new TextToken(StringTable2.GetString(734013599));
    public static readonly TextToken Token05 = new TextToken(StringTable2.GetString(734013517));
    public static readonly TextToken Token06 = new TextToken(StringTable2.GetString(734013467));
    public static readonly TextToken Token07 = new TextToken(StringTable2.GetString(734013909));
    public static readonly TextToken Token08 = new TextToken(StringTable2.GetString(734013927));
    public static readonly TextToken Token09 = new TextToken(StringTable2.GetString(734013884));
    public static readonly TextToken Token10 = new TextToken(StringTable2.GetString(734013762));
    public static readonly TextToken Token11 = new TextToken(StringTable2.GetString(734013804));
    public static readonly TextToken Token12 = new TextToken(StringTable2.GetString(734013728));

    public override string ToString()
    {
        return text;
    }

    public string FormatWith(string[] args)
    {
        return string.Format(text, args);
    }
}

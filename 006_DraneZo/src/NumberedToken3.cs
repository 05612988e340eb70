internal sealed partial class NumberedToken3 : ValueBase3
{
    private int number;

    public override string TypeTag
    {
        get { return StringTable5.Lookup(-844201193); }
    }

    public int Number()
    {
        return number;
    }

    public void Number(int value)
    {
        number = value;
    }

    /// <summary>
    /// Drops two leading characters and one trailing one, then parses the rest, stores it and
    /// returns it: a five-character text with 4 and 2 at positions 2 and 3 yields 42. Texts under
    /// three characters throw ArgumentOutOfRangeException, and non-numeric middles throw
    /// FormatException.
    /// </summary>
    public override int ParseText(string text)
    {
        number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return number;
    }

    public override void WriteTo(RenderContext2 context)
    {
        context.Write(Serialize());
    }

    public override string ToString()
    {
        // The number replaces each occurrence of one looked-up marker inside the looked-up
        // template.
        return ValueBase3.Prefix + StringTable5.Lookup(-844201187).Replace(StringTable5.Lookup(-844751025), number.ToString());
    }
}

/// <summary>
/// Parse reads the index from a token by dropping its first two characters and its last one. For a
/// seven-character token, the four characters from position 2 go to int.Parse, which throws on
/// non-digits. Emit handles only indices 0 to 65535. It looks up a string through
/// Diagnostics2.bzvj, uses a table string when that returns null, and passes the result to the font
/// state.
/// </summary>
internal sealed class IndexReference : hul
{
    private int index;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable2.eqpa(734323558);
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int a)
    {
        index = a;
    }

    public override int Parse(string a)
    {
        __nf2369f58bc4dab92a21317d7(a);

        index = int.Parse(a.Substring(2, a.Length - 1 - 2));

        return 0;
    }

    public override void Emit(IPdfGraphicsState a)
    {
        if (index >= 0 && index <= 65535)
        {
            string b = Diagnostics2.bzvj(index);
            if (b == null)
            {
                b = StringTable2.eqpa(734847477);
            }

            a.GetFontState().__n6b1e09c138605c3a675f9e70(b, __n0b5a298bb377ad38de654cf4());
        }
    }

    public override string ToString()
    {
        string a = TokenBase.gmnr + StringTable2.eqpa(734323472).Replace(StringTable2.eqpa(734831057), index.ToString());

        return __n7a35e201032ba68a710a375f(a);
    }
}

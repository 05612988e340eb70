/// <summary>
/// A graphics token holding an integer position that stays -1 until set or parsed. ParseValue drops
/// two leading characters and one trailing character and parses the rest; for example, a
/// six-character text parses Substring(2, 3). Apply sets the current matrix index only when the
/// position lies from 0 to the item count minus one, and otherwise does nothing. ToString puts the
/// formatted position into a table string.
/// </summary>
internal sealed class PositionMarker : TokenBase
{
    private int position = -1;

    public PositionMarker()
    {
    }

    public override string TypeName()
    {
        return StringTable2.GetString(734326555);
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int value)
    {
        position = value;
    }

    public override int ParseValue(string text)
    {
        position = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Apply(IPdfGraphicsState state)
    {
        if (position <= -1)
        {
            return;
        }

        if (position >= state.GetCurrentMatrix().GetArray().GetItems().Length)
        {
            return;
        }

        state.GetCurrentMatrix().SetIndex(position);
    }

    public override string ToString()
    {
        string value = FormatNumber(position, TokenBase.NumberFormat);
        return string.Concat(TokenBase.Prefix,
            StringTable2.GetString(734326533).Replace(StringTable2.GetString(734831057), value));
    }
}

/// <summary>
/// Holds an integer parsed from a token and turns it into a visibility setting on a graphics
/// context: 0 shows, 1 hides, and any other value leaves visibility untouched.
/// </summary>
internal sealed class IntegerOperand : NumberFormatterBase
{
    private int value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey () => StringDecoder2.GetString(1581198172);

    public int GetValue ()
    {
        return value;
    }

    public void SetValue (int j)
    {
        value = j;
    }

    public override int Parse (string value)
    {
        // Two leading characters and one trailing character frame the number. A three-character
        // token has nothing between them and gives 0; a six-character token parses characters 2 to
        // 4.
        if (value.Length == 3)
            this.value = 0;
        else
            this.value = System.Int32.Parse(value.Substring(2, value.Length - 1 - 2));
        // Parse returns 0 whichever branch ran.
        return 0;
    }

    public override void Accept (IGraphicsContext3 styleVisitor)
    {
        if (value == 0)
        {
            styleVisitor.SetVisible(true);
        }
        else if (value == 1)
        {
            styleVisitor.SetVisible(false);
        }
    }

    public override string ToString ()
    {
        return DefaultLabel + StringDecoder2.GetString(1581198166).Replace(StringDecoder2.GetString(1580711850), value.ToString());
    }
}

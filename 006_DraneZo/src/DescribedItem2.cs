/// <summary>
/// Carries a name, a line and a column along with the state given to the base constructor. ToString
/// builds a message from the result code and the name. If Source is an IIntegerCollection, the code
/// is shown as a character; otherwise it is shown as a number.
/// </summary>
internal sealed class DescribedItem2 : ResolutionException
{
    public string name;

    public int line;

    public int column;

    public DescribedItem2(string str, int codepoint, int unicodeCount, ICounterState state)
        : base(state)
    {
        this.name = str;
        this.line = codepoint;
        this.column = unicodeCount;
    }

    public override string ToString()
    {
        if (this.Source is IIntegerCollection)
        {
            // The cast keeps the low 16 bits of the code, so a result code of 65 prints as the
            // character A.
            char currChar = (char)this.ComputeResultCode();
            return StringDecoder2.GetString(1580707944) + currChar.ToString() + StringDecoder2.GetString(1580707855) + this.name + StringDecoder2.GetString(1580708116);
        }
        else
        {
            // Here the code is printed in decimal, and different text surrounds it than in the
            // character branch.
            return StringDecoder2.GetString(1580707841) + this.ComputeResultCode().ToString() + StringDecoder2.GetString(1580707877) + this.name + StringDecoder2.GetString(1580708116);
        }
    }
}

/// <summary>
/// Holds a state code that is -1 until text is parsed. Accept passes only the codes -3, 1 and 3 to
/// the context as a transform; any other code leaves the context untouched. ToString writes the
/// code into a decoded template placed after the default label.
/// </summary>
internal sealed class LabelledAction : NumberFormatterBase
{
    private int stateCode = -1;

    public LabelledAction()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.DecodeString(1581199160);
    }

    public int GetStateCode()
    {
        return stateCode;
    }

    public void SetStateCode(int value)
    {
        stateCode = value;
    }

    public override int __nffe9dc188f2578eaab895e81(string text)
    {
        // Drops the two leading characters and the one trailing character; for example, "xy3z"
        // gives 3.
        stateCode = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (stateCode == -3 || stateCode == 1 || stateCode == 3)
        {
            ColorState2 state = ProfileParser.CreateFromKind(stateCode);
            context.SetTransform(state);
        }
    }

    public override string ToString()
    {
        string template = StringDecoder2.DecodeString(1581199154);
        string placeholder = StringDecoder2.DecodeString(1580711850);
        return string.Concat(NumberFormatterBase.DefaultLabel, template.Replace(placeholder, stateCode.ToString()));
    }
}

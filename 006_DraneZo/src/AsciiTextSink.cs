/*
 * Collects the bytes a ParentBase match passes over into ASCII text. The constructor sets three
 * start sequences, two end sequences and no children. Each AdvanceIndex call appends the byte at
 * that index. NotifyObserver then turns the collected bytes into the GetText result before the
 * base class notifies.
 */
#nullable disable
using System.Text;

internal sealed class AsciiTextSink : ParentBase
{
    private string text;
    private StringBuilder builder;
    public AsciiTextSink(BufferState state, ParentBase parent) : base(state, parent)
    {
        startSequences = new byte[3][]
        {
            Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580694430)),
            Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580706482)),
            Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580706464))
        };
        endSequences = new byte[2][]
        {
            Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580565778)),
            Encoding.ASCII.GetBytes(StringDecoder2.DecodeString(1580470728))
        };
        SetChildren(new ByteMatcher[0]);
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    /// <summary>
    /// ResetState must run before AdvanceIndex, because builder starts as null; it also clears any
    /// text kept from an earlier match.
    /// </summary>
    public override void ResetState()
    {
        text = null;
        builder = new StringBuilder();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        // Bytes above 127 decode as '?' under .NET's ASCII encoding.
        builder.Append(Encoding.ASCII.GetString(new byte[] { input[index] }));
        base.AdvanceIndex(index);
    }

    public override void Accept(object value)
    {
        base.Accept(value);
    }

    protected override void NotifyObserver()
    {
        text = builder.ToString();
        base.NotifyObserver();
    }
}

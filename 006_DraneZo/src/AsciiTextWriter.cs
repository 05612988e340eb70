/// <summary>
/// Accumulates matched input bytes as ASCII text, using one end sequence and three start sequences
/// with no child matchers. ResetState clears text and creates the buffer, so it must run before the
/// first AdvanceIndex; otherwise the buffer is null. Each AdvanceIndex appends the byte at that
/// input position, decoded as ASCII. NotifyObserver copies the buffer into text before it calls the
/// base, so observers and GetText already see the finished string.
/// </summary>
internal sealed class AsciiTextWriter : ParentBase
{
    private string text;

    private System.Text.StringBuilder buffer;

    public AsciiTextWriter(BufferState state, ParentBase parent)
        : base(state, parent)
    {
        endSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470684))
        };
        startSequences = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580694430)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482)),
            System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464))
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

    public override void ResetState()
    {
        text = null;
        buffer = new System.Text.StringBuilder();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        buffer.Append(System.Text.Encoding.ASCII.GetString(new byte[]
        {
            input[index]
        }));
        base.AdvanceIndex(index);
    }

    public override void Accept(object value)
    {
        base.Accept(value);
    }

    protected override void NotifyObserver()
    {
        text = buffer.ToString();
        base.NotifyObserver();
    }
}

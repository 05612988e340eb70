/*
 * Turns the bytes a base matcher steps over into text: each advanced byte is appended as one ASCII
 * character, and the joined string becomes readable through GetText once the matcher notifies.
 */
using System.Text;

internal sealed class AsciiTextCollector : ByteMatcher
{
    private string text;

    private StringBuilder buffer = new StringBuilder();

    public AsciiTextCollector(ByteMatcher parent, byte[] data)
        : base(parent, data)
    {
        endSequences = new byte[1][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580711127)) };
        startSequences = new byte[1][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615)) };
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
        buffer = new StringBuilder();
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        // Each byte is decoded on its own, so bytes above 127 become the ASCII encoding's
        // replacement character '?'.
        buffer.Append(Encoding.ASCII.GetString(new byte[1] { input[index] }));
        base.AdvanceIndex(index);
    }

    protected override void NotifyObserver()
    {
        // The text is set before the base notifies, so observers calling GetText see the finished
        // string.
        text = buffer.ToString();
        base.NotifyObserver();
    }
}

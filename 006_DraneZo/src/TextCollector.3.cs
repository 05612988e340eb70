/*
 * A token parser with one start marker, three end markers and no handlers that gathers the bytes
 * it visits as ASCII text. ResetBuffer clears the result and starts a new buffer, OnCharacter
 * appends, and Finish publishes the buffer as the text that GetText returns.
 */
using System.Text;

internal sealed class TextCollector : TokenParser
{
    public TextCollector(ITokenSource source, TokenParser parent) : base(source, parent)
    {
        this.StartMarkers = new[] {Encoding.ASCII.GetBytes(StringTable2.GetString2(2122085282))};
        this.EndMarkers = new[]
        {
            Encoding.ASCII.GetBytes(StringTable2.GetString2(2122252492)),
            Encoding.ASCII.GetBytes(StringTable2.GetString2(2122307279)),
            Encoding.ASCII.GetBytes(StringTable2.GetString2(2122307293))
        };

        this.SetHandlers(new ITokenHandler[0]);
    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string destination)
    {
        this.text = destination;
    }

    public override void ResetBuffer()
    {
        // text stays null until Finish runs, so GetText returns null before a pass completes.
        // OnCharacter needs this reset first, because buffer starts out null.
        this.text = null;
        this.buffer = new StringBuilder();
        base.ResetBuffer();
    }

    protected override void OnCharacter(int index)
    {
        // Each byte is decoded on its own, and Encoding.ASCII turns bytes above 127 into '?'.
        this.buffer.Append(Encoding.ASCII.GetString(new[] {this.Data[index]}));
        base.OnCharacter(index);
    }

    public override void Process(object obj)
    {
        base.Process(obj);
    }

    protected override void Finish()
    {
        this.text = this.buffer.ToString();
        base.Finish();
    }

    private string text;

    private StringBuilder buffer;
}

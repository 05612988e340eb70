/*
 * Collects matched input as text: each index the base class advances appends that input byte, read
 * as ASCII, to a builder. The accumulated string becomes visible through GetText only when
 * NotifyObserver runs. The matcher is set up with three start sequences, one end sequence and no
 * child matchers.
 */
using System.Text;

internal sealed class AsciiTextWriter2 : ParentBase
{
    private string text;
    private StringBuilder builder;
    public AsciiTextWriter2(BufferState state, ParentBase parent) : base(state, parent)
    {
        this.endSequences = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470498)) };
        this.startSequences = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580694430)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464)) };
        base.SetChildren(new ByteMatcher[0]);
    }
    public string GetText() { return text; }
    public void SetText(string value) { text = value; }
    /// <summary>
    /// Creates the builder that AdvanceIndex appends to, so ResetState must run before any index is
    /// advanced. It also clears the text, so GetText returns null until the next notification.
    /// </summary>
    public override void ResetState() { text = null; builder = new StringBuilder(); base.ResetState(); }
    protected override void AdvanceIndex(int index) { builder.Append(Encoding.ASCII.GetString(new byte[] { input[index] })); base.AdvanceIndex(index); }
    public override void Accept(object value) { base.Accept(value); }
    /// <summary>
    /// Copies the builder into text before the base notifies, so the observer can read the finished
    /// string through GetText.
    /// </summary>
    protected override void NotifyObserver() { text = builder.ToString(); base.NotifyObserver(); }
}

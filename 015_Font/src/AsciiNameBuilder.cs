/*
 * Collects the input bytes a search node steps over into a string. Reset starts a fresh buffer,
 * each Advance appends the byte at the given input index as ASCII, and NotifyHost copies the
 * buffer into text before the base class notifies. The host can therefore read the finished name
 * through GetText.
 */
using System.Text;

internal sealed class AsciiNameBuilder : GuardedDecoder
{
    private string text;

    private StringBuilder builder;

    public AsciiNameBuilder(ParseOptions options, GuardedDecoder parent)
        : base(options, parent)
    {
        // The node matches against two suffixes and three prefixes held as ASCII bytes, and the
        // empty array passed to SetChildren gives it no child nodes.
        Suffixes = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905224941)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182292))
        };
        Prefixes = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905194657)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932))
        };
        SetChildren(new SearchNode[0]);
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public override void Reset()
    {
        text = null;
        // Reset must run before the first Advance, because builder is only created here.
        builder = new StringBuilder();
        base.Reset();
    }

    protected override void Advance(int index)
    {
        // Encoding.ASCII turns any byte above 127 into '?', so non-ASCII input does not survive
        // into text.
        builder.Append(Encoding.ASCII.GetString(new byte[]
        {
            Input[index]
        }));
        base.Advance(index);
    }

    public override void OnAttach(object host)
    {
        base.OnAttach(host);
    }

    protected override void NotifyHost()
    {
        text = builder.ToString();
        base.NotifyHost();
    }
}

/*
 * Collects text from its input as a search node. Each advanced byte other than a space (0x20) is
 * appended to a buffer. When the host is notified, the buffer becomes the stored text and the node
 * disables itself. The node matches on five ASCII-encoded prefixes from StringDecoder and has no
 * suffixes.
 */
using System.Text;

internal sealed class TextChunkReader : SearchNode
{
    private string name;
    private StringBuilder buffer;

    public TextChunkReader(SearchNode parent, byte[] loadData)
        : base(parent, loadData)
    { 
        Suffixes = new byte[0][];
        Prefixes = new byte[][] { 
			System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191908)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191892)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191916)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924)),
			System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932))
		};
        buffer = new StringBuilder();
    }

    public string GetText()
    {
        return name;
    }

    public void SetText(string value)
    {
        name = value;
    }

    /// <summary>
    /// Clears the stored text and starts a new buffer before the base class resets its own state.
    /// </summary>
    public override void Reset()
    {
        name = null;
        buffer = new StringBuilder();
        base.Reset();
    }

    /// <summary>
    /// Always succeeds with an empty sequence, and seqLen equals startSeq.
    /// </summary>
    protected override bool TryMatchAt(int startSeq, out byte[] newSequence, out int seqLen)
    {
        int i = startSeq;

        seqLen = i;
        newSequence = new byte[0];
        return true;
    }

    /// <summary>
    /// When the base finds a match, the byte at seqLen must equal the first byte of the first,
    /// fourth or fifth prefix. Otherwise seqLen is set to startSeq - 1.
    /// </summary>
    protected override byte[] FindMatch(int startSeq, out int seqLen)
    {
        byte[] sbd = base.FindMatch(startSeq, out seqLen);

        if (sbd != null)
        {
            if ((Input[seqLen] != System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191908))[0]) &&
                (Input[seqLen] != System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924))[0]) &&
                (Input[seqLen] != System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932))[0]))
            {
                seqLen = startSeq - 1;
            }
        }

        return sbd;
    }

    /// <summary>
    /// Each byte is decoded as ASCII on its own, and spaces are left out of the text.
    /// </summary>
    protected override void Advance(int startSeq)
    {
        if (Input[startSeq] != 0x20)
        {
            buffer.Append(System.Text.Encoding.ASCII.GetString(new byte[] { Input[startSeq] }));
        }
        base.Advance(startSeq);
    }

    /// <summary>
    /// The text is stored and the node disabled before base.NotifyHost runs.
    /// </summary>
    protected override void NotifyHost()
    {
        name = buffer.ToString();
        this.SetEnabled(false);
        base.NotifyHost();
    }
}

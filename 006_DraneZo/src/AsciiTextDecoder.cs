using System.Text;

internal sealed class AsciiTextDecoder : ParentBase
{
    private string decodedText;
    private StringBuilder buffer;

    public AsciiTextDecoder(BufferState state, ParentBase parent) : base(state, parent)
    {
        // Decoding starts when the input begins with any of the start sequences.
        SetOptional(true);
        endSequences = new byte[0][];
        startSequences = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580694430)),
            Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482)),
            Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464))
        };
        buffer = new StringBuilder();
    }

    public string GetDecodedText()
    {
        return decodedText;
    }

    public void SetDecodedText(string value)
    {
        decodedText = value;
    }

    public override void ResetState()
    {
        decodedText = null;
        buffer = new StringBuilder();
        base.ResetState();
    }

    protected override bool TryMatchEnd(int index, out byte[] match, out int end)
    {
        // With no end sequences, every position counts as a zero-length end match.
        end = index;
        match = new byte[0];
        return true;
    }

    protected override void AdvanceIndex(int index)
    {
        // Each byte is decoded on its own as ASCII, so bytes above 127 become '?'.
        buffer.Append(Encoding.ASCII.GetString(new byte[] { input[index] }));
        base.AdvanceIndex(index);
    }

    protected override void NotifyObserver()
    {
        // The decoded text is taken from the buffer only at notification time. Until then,
        // GetDecodedText returns the earlier value or null.
        decodedText = buffer.ToString();
        base.NotifyObserver();
    }
}

/*
 * Collects an operator token from a byte stream on top of ByteMatcher. A match begins at one of
 * five decoded ASCII start sequences and ends at once. Every byte the base advances over is
 * appended unless it is a space. When the base notifies observers, the collected text becomes
 * CurrentText and the matcher disables itself. ResetState clears the buffer and the text before
 * the base resets.
 */
using System.Linq;
using System.Text;

internal sealed class OperatorToken : ByteMatcher
{
    private string currentText;
    private StringBuilder sb;

    public OperatorToken(ByteMatcher parent, byte[] data)
        : base(parent, data)
    {
        // An empty pattern set leaves the start sequences as the only way to match.
        SignaturePatterns = new byte[0][];
        startSequences = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580711842)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580709942)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464)) };
        sb = new StringBuilder();
    }

    public string GetCurrentText()
    {
        return currentText;
    }

    public void SetCurrentText(string value)
    {
        currentText = value;
    }

    public override void ResetState()
    {
        currentText = null;
        sb = new StringBuilder();
        base.ResetState();
    }

    protected override bool TryMatchEnd(int index, out byte[] data, out int token_len)
    {
        // The end always matches at the current index with no payload, so the token ends where it
        // starts.
        token_len = index;
        data = new byte[0];
        return true;
    }

    protected override byte[] TryMatchStart(int i, out int token_len)
    {
        byte[] ret = base.TryMatchStart(i, out token_len);
        if (ret != null)
        {
            // If the byte at token_len is not the first byte of the first, fourth or fifth start
            // sequence, token_len is pulled back to i - 1.
            if (input[token_len] != Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706615))[0] && input[token_len] != Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706482))[0] && input[token_len] != Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580706464))[0])
            {
                token_len = i - 1;
            }
        }

        return ret;
    }

    protected override void AdvanceIndex(int index)
    {
        // Byte 32 is an ASCII space, so spaces are dropped from the collected text.
        if (input[index] != 32)
        {
            sb.Append(Encoding.ASCII.GetString(new byte[] { input[index] }));
        }

        base.AdvanceIndex(index);
    }

    protected override void NotifyObserver()
    {
        // The text must be captured before base.NotifyObserver so observers can read it through
        // GetCurrentText.
        currentText = sb.ToString();
        SetEnabled(false);
        base.NotifyObserver();
    }
}

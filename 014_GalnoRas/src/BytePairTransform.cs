/*
 * Wraps two byte arrays in ByteBlock objects (First, Second). Transform puts the message in a
 * ByteBlock, combines it with Second and then First, copies the result to an array and releases
 * both temporary blocks.
 */
using System.Linq;

internal sealed class BytePairTransform
{
    internal ByteBlock First;
    internal ByteBlock Second;

    public BytePairTransform(byte[] first, byte[] second)
    {
        this.First = new ByteBlock(first);
        this.Second = new ByteBlock(second);
    }

    public byte[] Transform(byte[] messageContents)
    {
        var paddingToApply = new ByteBlock(messageContents);
        var encodedMessage = paddingToApply.Combine(Second, First);
        var encodedDisplay = encodedMessage.ToArray();

        // The array was copied on the line above, so the returned bytes are already held before
        // these two blocks are released; First and Second are not released.
        paddingToApply.Release();
        encodedMessage.Release();
        return encodedDisplay;
    }

    public ByteBlock GetFirst()
    {
        return First;
    }

    public ByteBlock GetSecond()
    {
        return Second;
    }
}

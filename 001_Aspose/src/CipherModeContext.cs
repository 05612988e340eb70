/*
 * Bundles a ByteBuffer9, an integer length, a required content array and an optional prefix array
 * as one CipherParameters value, and gives the content back only as a copy.
 */
using System;

internal sealed class CipherModeContext : CipherParameters
{
    private readonly byte[] header;

    private readonly byte[] body;

    private readonly ByteBuffer9 cipher;

    private readonly int keyLength;

    /// <summary>
    /// Passes a null prefix, so GetHeader returns null for objects built this way.
    /// </summary>
    public CipherModeContext(ByteBuffer9 source, int length, byte[] content)
        : this(source, length, content, null)
    {
    }

    public CipherModeContext(ByteBuffer9 source, int length, byte[] content, byte[] prefix)
    {
        // Only content is checked; source and prefix may be null.
        if (content == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301848364));
        }
        cipher = source;
        body = content;
        keyLength = length;
        header = prefix;
    }

    public ByteBuffer9 GetCipher()
    {
        return cipher;
    }

    public int GetKeyLength()
    {
        return keyLength;
    }

    public byte[] GetHeader()
    {
        return header;
    }

    /// <summary>
    /// Clones on every call, so a caller's changes never reach the stored body; GetHeader returns
    /// the stored array itself.
    /// </summary>
    public byte[] GetBodyCopy()
    {
        return (byte[])body.Clone();
    }
}

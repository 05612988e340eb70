/*
 * Keeps a key and key size and wraps any stream in a TransformingStream2 built from them.
 */
using System.IO;

internal sealed class StreamEncoder
{
    private readonly byte[] key;
    private readonly int keySize;

    internal StreamEncoder(byte[] key, int keySize)
    {
        this.key = key;
        this.keySize = keySize;
    }

    /// <summary>
    /// Pushes the whole buffer through a new wrapper over a MemoryStream and returns the bytes that
    /// reached it; a null buffer throws at its Length.
    /// </summary>
    internal byte[] EncodeBytes(byte[] oPlainText)
    {
        byte[] encryptedByte;

        using (MemoryStream ms = new MemoryStream())
        {
            CreateEncodingStream(ms).Write(oPlainText, 0, oPlainText.Length);
            encryptedByte = ms.ToArray();
        }
        return encryptedByte;
    }

    internal TransformingStream2 CreateEncodingStream(Stream stream)
    {
        // Each call creates a fresh wrapper from the same key, 0 and keySize.
        return new TransformingStream2(stream, key, 0, keySize);
    }
}

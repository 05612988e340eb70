/*
 * Adapts a block cipher transform for decryption only, rejecting a null or encrypting transform
 * before it stores anything. It keeps the transform, a buffer sized to one output block, and both
 * block sizes. Dispose releases the transform once and then clears it.
 */
using System;

internal sealed partial class BufferedStreamReader : CryptoTransform, IDisposable
{
    private BlockCipherTransform transform;
    private byte[] buffer;
    private readonly int inputBlockSize;
    private readonly int outputBlockSize;

    public BufferedStreamReader(BlockCipherTransform transform)
    {
        if (transform == null)
        {
            // Throws before any field is set, so a failed construction leaves no transform to
            // dispose.
            throw new ArgumentNullException();
        }
        if (transform.IsEncrypting())
        {
            throw new NotSupportedException();
        }
        this.transform = transform;
        // The buffer holds exactly one output block of the wrapped transform.
        buffer = new byte[transform.OutputBlockSize()];
        inputBlockSize = this.GetInputBlockSize();
        outputBlockSize = GetOutputBlockSize();
    }

    public void Dispose()
    {
        // Clearing the reference after disposing makes a second Dispose call do nothing.
        if (transform != null)
        {
            transform.Dispose();
            transform = null;
        }
    }
}

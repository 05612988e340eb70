/*
 * Collects bytes into a fixed-size block and passes each full block to the transform's Encode,
 * which writes into the caller's output array. Position counts the bytes waiting in Buffer between
 * calls, so a partial block carries over to the next Push.
 */
using System;

internal sealed class BlockTransformBuffer
{
    #region Fields (3) 

    internal byte[] Buffer;
    internal int Position;
    internal ICipherTransform Transform;

    #endregion Fields 

    #region Constructors (1) 

    public BlockTransformBuffer(ICipherTransform transform, int size)
    {
        this.Transform = transform;
        // The block size must be a whole multiple of the transform's encode ratio, otherwise
        // construction throws.
        if ((size % transform.GetEncodeRatio()) != 0)
        {
            throw (new ArgumentException(StringTable.xjd(-301657553)));
        }

        this.Buffer = new byte[size];
    }

    #endregion Constructors 

    #region Methods (2) 

    // Public Methods (2) 

    public int Push(byte value, byte[] output, int outputOffset)
    {
        int written = 0;
        this.Buffer[this.Position++] = value;
        if (this.Position == this.Buffer.Length)
        {
            written += this.Transform.Encode(this.Buffer, 0, this.Buffer.Length, output, outputOffset);
            this.Position = 0;
        }

        return written;
    }

    public int Push(byte[] input, int inputOffset, int length, byte[] output, int outputOffset)
    {
        if (length < 0)
        {
            throw (new ArgumentException(StringTable.xjd(-301825212)));
        }

        int written = 0;
        int gap = this.Buffer.Length - this.Position;
        if (length >= gap)
        {
            Array.Copy(input, inputOffset, this.Buffer, this.Position, gap);
            written += this.Transform.Encode(this.Buffer, 0, this.Buffer.Length, output, outputOffset);
            this.Position = 0;
            length -= gap;
            inputOffset += gap;
            outputOffset += written;
            // Only whole buffer-lengths go straight from input to Encode, and the remainder is
            // copied below. Example: size 8, Position 5, length 20. The gap of 3 fills the buffer
            // and it is encoded, then 16 of the remaining 17 bytes are encoded directly and 1 byte
            // is kept, leaving Position at 1.
            int blockLength = length - (length % this.Buffer.Length);
            written += this.Transform.Encode(input, inputOffset, blockLength, output, outputOffset);
            length -= blockLength;
            inputOffset += blockLength;
        }

        if (length != 0)
        {
            Array.Copy(input, inputOffset, this.Buffer, this.Position, length);
            this.Position += length;
        }

        return written;
    }

    #endregion Methods 
}

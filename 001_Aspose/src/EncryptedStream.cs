/*
 * Wraps an IByteStream and, through Transform, fills a caller's buffer block by block using key
 * material from an EncryptionInfo. The constructor rejects a null stream, and SetInput rejects
 * null input. SetInput must run before Transform, which reads the key, salt, block size and block
 * buffer from it.
 */
using System;

sealed class EncryptedStream : StreamBase
{
    readonly IByteStream stream;

    EncryptionInfo encryptionInfo;

    public EncryptedStream(IByteStream source)
    {
        if (source != null)
        {
            this.stream = source;
            return;
        }
        throw new ArgumentNullException("stream");
    }

    public void SetInput(ByteSequenceBase input)
    {
        if (input != null)
        {
            this.encryptionInfo = (EncryptionInfo)(object)input;
            return;
        }
        throw new ArgumentNullException("logger, logger category can not be null");
    }

    public IByteStream Source
    {
        get
        {
            return this.stream;
        }
    }
    /// <summary>
    /// Returns the requested count, not a tally of bytes read. The block size is taken from the
    /// wrapped stream's Position, and count may be at most 4294967295 blocks of that size.
    /// </summary>
    public int Transform(byte[] buffer, int offset, int count)
    {
        ArgumentChecks.CheckBuffer(buffer, offset, count, "buffer");
        this.stream.Flush();
        int total = count;
        int blockSize = this.stream.Position();
        if ((long)total > 4294967295L * blockSize)
        {
            throw new ArgumentException("count is too large!");
        }
        byte[] blockBuffer = this.encryptionInfo.GetBlockBuffer();
        uint blockIndex = 0u;
        byte[] indexBytes = new byte[4];
        BigIntegerValue indexValue = BigIntegerValue.FromBytes(indexBytes);
        ReferencePair keyPair = new ReferencePair(this.encryptionInfo.GetKey(), indexValue);
        BigIntegerValue saltValue = BigIntegerValue.FromArray(this.encryptionInfo.GetSalt());
        BigIntegerValue sizeValue = BigIntegerValue.FromBytes(ByteConverter2.ToBytes((uint)this.encryptionInfo.GetBlockSize()));
        SeriesFormula blockWriter = new SeriesFormula(keyPair, saltValue, sizeValue);
        EncryptionLayerStream layerStream = new EncryptionLayerStream(this.stream);
        // Each pass writes the block buffer, stores the next block number (starting at 1) in
        // indexBytes and has the series writer emit through the layer stream before reading a
        // block back. Full blocks go straight into buffer; a shorter final piece is read into a
        // whole temporary block, and only count bytes of it are copied.
        while (count > 0)
        {
            this.stream.WriteBytes(blockBuffer, 0, blockBuffer.Length);
            ByteConverter2.WriteUInt32(blockIndex = blockIndex + 1u, indexBytes);
            blockWriter.WriteToStreamAs(layerStream, "sw.Write block");
            if (count < blockSize)
            {
                byte[] lastBlock = new byte[blockSize];
                this.stream.ReadBytes(lastBlock, 0);
                Array.Copy(lastBlock, 0, buffer, offset, count);
                break;
            }
            else
            {
                this.stream.ReadBytes(buffer, offset);
                offset += blockSize;
                count -= blockSize;
            }
        }
        return total;
    }
}

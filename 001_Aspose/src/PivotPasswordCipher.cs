/*
 * Wraps a PackedKeyCodec whose key bytes and random source are chosen by Configure. For
 * encryption, the parameters are unwrapped into a random source and a PackedDataBlock. Otherwise
 * an EncodedIndex supplies the key and no random source is used. Configure must run before Process
 * or Verify, since both use the codec it builds.
 */
using System;

internal sealed class PivotPasswordCipher : IBlockProcessor
{
    private byte[] keyData;
    private PackedKeyCodec codec;

    public PivotPasswordCipher()
    {
    }

    public void Configure(bool forEncryption, CipherParameters parameters)
    {
        CacheDimensions dimensions;
        RandomSource3 source;
        
        if (forEncryption)
        {
            RandomSource3 random;
            parameters = KeyConverter2.Unwrap(parameters, out random);
            PackedDataBlock packed = (PackedDataBlock)parameters;
            source = QueryFactory.Create(random);
            this.keyData = packed.GetVerifierBlock();
            dimensions = packed.GetParameters();
        }
        else
        {
            EncodedIndex encoded = (EncodedIndex)parameters;
            source = null;
            this.keyData = encoded.GetKey();
            dimensions = encoded.GetParameters();
        }

        // The codec's dimensions are the parameters' row and column counts, cast to uint.
        this.codec = new PackedKeyCodec(source, (uint)dimensions.GetRowCount(), (uint)dimensions.GetColumnCount());
    }

    public byte[] Process(byte[] data)
    {
        byte[] buffer = new byte[this.codec.GetCapacity()];
        byte[] result = this.codec.EncodeBlock(false, buffer, data, 0, (uint)data.Length, this.keyData, 0);
        return result;
    }

    /// <summary>
    /// A signature is one leading byte, then GetOutputLength header bytes, then the body. The check
    /// fails at once unless the leading byte equals 48 plus the codec's log size. E.g. an output
    /// length of 32 and a 100-byte signature give header bytes 1 to 32 and a 67-byte body starting
    /// at offset 33. A zero result from DecodeBlock means the signature is valid.
    /// </summary>
    public bool Verify(byte[] data, byte[] signature)
    {
        if (signature[0] != (byte)(48u + this.codec.GetLogSize()))
        {
            return false;
        }
        
        byte[] header = new byte[(int)this.codec.GetOutputLength()];
        byte[] body = new byte[signature.Length - (long)(ulong)this.codec.GetOutputLength() - 1L];
        Array.Copy((Array)signature, 1L, (Array)header, 0L, (long)this.codec.GetOutputLength());
        Array.Copy((Array)signature, (long)(this.codec.GetOutputLength() + 1u), (Array)body, 0L, signature.Length - this.codec.GetOutputLength() -
             1L);
        int result = this.codec.DecodeBlock(false, body, header, data, this.keyData, 0);
        
        return result == 0;
    }
}

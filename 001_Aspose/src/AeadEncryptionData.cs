/*
 * Holds the header fields of an AEAD encrypted-data block: version, cipher algorithm, AEAD mode,
 * tag length and a nonce. One constructor reads these fields in that order from a BlockSource. It
 * rejects a version other than 1, a tag length above 16 or a mode that the nonce-size helper
 * refuses. The other constructor builds the fields from values, with the version fixed at 1.
 * BuildHeader writes the leading bytes, and the nonce is returned separately by the payload
 * getters.
 */
using System;
using System.Text;

internal sealed class AeadEncryptionData : ContextWrapper
{
    private readonly byte version;
    private readonly CipherAlgorithm2 algorithm;
    private readonly AeadMode mode;
    private readonly byte tagLength;
    private readonly byte[] nonce;
    public AeadEncryptionData(BlockSource source) : this(source, false)
    {
    }
    public AeadEncryptionData(BlockSource source, bool flag) : base(source, BlockKey.AeadEncData, flag)
    {
        this.version = source.ReadByte();
        if (this.version != 1)
        {
            // The rejected version is appended to the message text, so a version byte of 2 ends
            // the message with "2".
            throw new UnsupportedFormatException(StringTable.GetString(-301778129) + this.version.ToString());
        }
        this.algorithm = (CipherAlgorithm2)source.ReadByte();
        this.mode = (AeadMode)source.ReadByte();
        this.tagLength = source.ReadByte();
        if (this.tagLength < 0 || this.tagLength > 16)
        {
            throw new InvalidFileFormatException(StringTable.GetString(-301778173));
        }
        try
        {
            // The nonce length depends only on the mode. An ArgumentException from the helper for
            // an unknown mode is rethrown as InvalidFileFormatException, with the mode named in
            // the message.
            this.nonce = new byte[AeadModeHelper.GetNonceSize(this.mode)];
        }
        catch (ArgumentException ex)
        {
            throw new InvalidFileFormatException(StringTable.GetString(-301778066) + this.mode.ToString(), ex);
        }
        source.ReadFully(this.nonce);
    }
    public AeadEncryptionData(CipherAlgorithm2 algorithm, AeadMode mode, int tagLength, byte[] nonce) : base((BlockSource)null, BlockKey.AeadEncData)
    {
        if (tagLength < 0 || tagLength > 16)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString(-301778100));
        }
        this.version = 1;
        this.algorithm = algorithm;
        this.mode = mode;
        this.tagLength = (byte)tagLength;
        this.nonce = ArrayCopier.Clone(nonce);
    }
    public byte GetVersion()
    {
        return this.version;
    }
    public CipherAlgorithm2 GetAlgorithm()
    {
        return this.algorithm;
    }
    public AeadMode GetKind()
    {
        return this.mode;
    }
    public int GetTagLength()
    {
        return (int)this.tagLength;
    }
    internal byte[] GetPayloadInternal()
    {
        return this.nonce;
    }
    /// <summary>
    /// Returns the stored nonce array itself, so a caller that changes it changes this object's
    /// nonce.
    /// </summary>
    public byte[] GetPayload()
    {
        return this.nonce;
    }
    public byte[] GetHeaderBytes()
    {
        return AeadEncryptionData.BuildHeader(this.GetVersion(), this.GetAlgorithm(), this.GetKind(), this.GetTagLength());
    }
    public static byte[] BuildHeader(byte version, CipherAlgorithm2 algorithm, AeadMode mode, int tagLength)
    {
        // Five bytes: the constant 212, then version, algorithm, mode and tag length, each cast to
        // a byte; the nonce is not included. For example, version 1 and tag length 16 give {212,
        // 1, algorithm, mode, 16}.
        return new byte[]
        {
             212, 
            version, 
            (byte)algorithm, 
            (byte)mode, 
            (byte)tagLength
        };
    }
    public static int GetDataLength(AeadMode mode)
    {
        return AeadModeHelper.GetNonceSize(mode);
    }
}

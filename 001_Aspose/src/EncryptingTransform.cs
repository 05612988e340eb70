/// <summary>
/// Pairs an AES-based authenticated cipher stream with a descriptor built from one or two object
/// identifiers. The constructor builds both and initializes the cipher once. TransformBlock and
/// Create then push bytes through that same cipher and wrap the output in hag, while GetCipher
/// returns the descriptor rather than the cipher.
/// </summary>
internal sealed class EncryptingTransform : FormulaContext2, vq
{
    private readonly FunctionWrapper cipherDescriptor;
    private readonly CipherBase5 cipher;

    /// <summary>
    /// With a single identifier, the same id fills both the primary and secondary roles.
    /// </summary>
    public EncryptingTransform(bool forEncryption, CipherParameters parameters, ObjectIdentifier primaryId)
        : this(forEncryption, parameters, primaryId, primaryId) { }

    public EncryptingTransform(bool forEncryption, CipherParameters parameters, ObjectIdentifier primaryId, ObjectIdentifier secondaryId)
    {
        FunctionWrapper primary = new FunctionWrapper(primaryId, (WritableContent)ByteBufferFactory.Instance);
        FunctionWrapper secondary;
        // A secondary id matching bmnd or bmne is wrapped bare; any other id is nested under
        // ChartKey009 together with the byte buffer factory.
        if (secondaryId.IsSameAs((BinaryObject)BinaryKeyProvider.bmnd) || secondaryId.IsSameAs((BinaryObject)BinaryKeyProvider.bmne))
        {
            secondary = new FunctionWrapper(secondaryId);
        }
        else
        {
            secondary = new FunctionWrapper(ChartRecordKeys.ChartKey009, (WritableContent)new FunctionWrapper(secondaryId, (WritableContent)ByteBufferFactory.Instance));
        }
        this.cipherDescriptor = new FunctionWrapper(ChartRecordKeys.ChartKey008, (WritableContent)new bdr(primary, secondary));
        // The cipher receives both ids again, converted to bytes by kyy.
        this.cipher = new AuthenticatedCipherStream((CipherBase5)new AesEngine(), BinaryHelper.kyy(primaryId), BinaryHelper.kyy(secondaryId), (byte[])null);
        this.cipher.Initialize(forEncryption, parameters);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public object GetCipher()
    {
        return this.cipherDescriptor;
    }

    public IByteReader TransformBlock(byte[] data, int offset, int count)
    {
        return new hag(this.cipher.ProcessBlock(data, offset, count));
    }

    public IByteReader Create(byte[] data)
    {
        // Processes the whole array from offset 0.
        return new hag(this.cipher.ProcessBlock(data, 0, data.Length));
    }
}

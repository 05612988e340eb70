/// <summary>
/// Standard security handler that reports revision 2 and writes two numeric entries, 1 and 40, into
/// the encryption dictionary. ComputeKeys sets ownerKey first because the encryption hash takes
/// ownerKey as an input. ComputeOwnerKey hashes the bytes of its second argument with the key
/// length and revision, pads the bytes of its first argument, and passes both to
/// Rc4Cipher3.Rc4Transform. ComputeKeys passes digestMethod both to that step and to the final
/// hash.
/// </summary>
internal class CipherFilter : StandardSecurityHandler
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetRevision()
    {
        return 2;
    }

    protected override void FillEncryptDictionary(INamedValueMap dictionary)
    {
        dictionary.SetChild(StringDecoder2.GetString(1580565914), new NumericValue4(1.0));
        dictionary.SetChild(StringDecoder2.GetString(1580350018), new NumericValue4(40.0));
    }

    protected override void ComputeKeys(string digestMethod, string password, INamedValueMap propertiesDict)
    {
        this.ownerKey = ComputeOwnerKey(digestMethod, password);
        this.encryptionKey = EncryptionHelper.ComputeEncryptionHash(PdfUtility.ToByteArray(digestMethod), this.GetKeyLength(), (byte)this.GetRevision(), this.encryptMetadata, Encoding2.GetPermissions(), Encoding2.GetDocumentId(), this.ownerKey, this.hashAlgorithm);
    }

    private byte[] ComputeOwnerKey(string hexString, string value)
    {
        byte[] array = PdfUtility.ToByteArray(hexString);
        byte b = (byte)this.GetRevision();
        byte[] array2 = EncryptionHelper.DeriveHash(PdfUtility.ToByteArray(value), this.GetKeyLength(), b, this.hashAlgorithm);
        byte[] array3 = Rc4Cipher3.Rc4Transform(EncryptionHelper.PadKey(array), array2);
        return array3;
    }
}

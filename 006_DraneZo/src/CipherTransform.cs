/// <summary>
/// Revision-3 cipher filter that derives its keys with RC4. The second string is hashed into a key,
/// and the padded first string is RC4-encrypted with it twenty times. That result then feeds the
/// encryption hash along with the first string.
/// </summary>
internal class CipherTransform : CipherFilter
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetRevision()
    {
        return 3;
    }

    protected override void __nedc9773d8bee8c6d3c8609ed(INamedValueMap a)
    {
        a.SetChild(StringDecoder2.GetString(1580565914), new NumericValue4(2d));
        a.SetChild(StringDecoder2.GetString(1580350018), new NumericValue4(128d));
    }

    protected override void ComputeKeys(string a, string b, INamedValueMap c)
    {
        // ctod must be set first, because ComputeEncryptionHash on the next line takes it as an
        // argument.
        ctod = SettingDecrypt(a, b);
        ctof = EncryptionHelper.ComputeEncryptionHash(PdfUtility.ToByteArray(a), GetKeyLength(), (byte)GetRevision(), ctoa, Encoding2.eyrz(), Encoding2.eyrx(), ctod, hashAlgorithm);
    }

    private byte[] SettingDecrypt(string a, string b)
    {
        byte[] input_b = PdfUtility.ToByteArray(a);
        byte r = (byte)GetRevision();
        byte[] input_k = EncryptionHelper.DeriveHash(PdfUtility.ToByteArray(b), GetKeyLength(), r, hashAlgorithm);
        byte[] intermediate_hash = Rc4Cipher3.Rc4Transform(EncryptionHelper.PadKey(input_b), input_k);

        // Nineteen more passes after the first one, each keyed by XorBytes of the derived key with
        // i + 1, so with counters 1 through 19.
        for (byte i = 0; i < 19; i++)
        {
            intermediate_hash = Rc4Cipher3.Rc4Transform(
                    intermediate_hash,
                    EncryptionHelper.XorBytes(
                            input_k,
                            (byte)(i + 1)));
        }

        return intermediate_hash;
    }
}

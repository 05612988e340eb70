/*
 * Holds six byte segments of an encrypted block plus an integrity key, either given one by one or
 * sliced from a single buffer in a fixed order. Every input passes through ArrayCopier.acrp before
 * it is stored, and the getters return the result of the same helper rather than the fields.
 * ConcatenateParts joins the six segments in the order the buffer constructor reads them and
 * leaves the integrity key out. ComputeIntegrityHash and ToKeyInfo pair the secret key with that
 * integrity key.
 */
using System.Runtime.CompilerServices;
internal sealed class EncryptionSegments : SheetContextBase
{
    internal byte[] SecretKey;
    internal byte[] EncryptedVerifier;
    internal byte[] VerifierHash;
    internal byte[] DataPartOne;
    internal byte[] DataPartTwo;
    internal byte[] DataPartThree;
    private byte[] integrityKey;
    public EncryptionSegments(OwnerContext owner, byte[] secretKey, byte[] encryptedVerifier, byte[] verifierHash, byte[] dataPartOne, byte[] dataPartTwo, byte[] dataPartThree, byte[] integrity) : base(true, owner)
    {
        SecretKey = ArrayCopier.acrp(secretKey);
        EncryptedVerifier = ArrayCopier.acrp(encryptedVerifier);
        VerifierHash = ArrayCopier.acrp(verifierHash);
        DataPartOne = ArrayCopier.acrp(dataPartOne);
        DataPartTwo = ArrayCopier.acrp(dataPartTwo);
        DataPartThree = ArrayCopier.acrp(dataPartThree);
        integrityKey = ArrayCopier.acrp(integrity);
    }
    public EncryptionSegments(OwnerContext owner, byte[] data, KeyIvPair keyIvPair) : base(true, owner)
    {
        // Every segment size after the first 128 bytes comes from this layout, so the buffer has
        // to match the owner's layout.
        BlockLayout layout = owner.awxv(null);
        int offset = 0;
        SecretKey = ArrayCopier.acrq(data, 0, 32);
        offset += 32;
        EncryptedVerifier = ArrayCopier.acrq(data, offset, offset + 32);
        offset += 32;
        // The fixed header is 32 + 32 + 64 bytes, so DataPartOne begins at offset 128.
        VerifierHash = ArrayCopier.acrq(data, offset, offset + 64);
        offset += 64;
        int length = layout.btap() * layout.btba();
        DataPartOne = ArrayCopier.acrq(data, offset, offset + length);
        offset += length;
        length = layout.btao() * layout.btba();
        DataPartTwo = ArrayCopier.acrq(data, offset, offset + length);
        offset += length;
        // The third part uses a fixed 416 per unit where the first two use btba.
        length = layout.btao() * 416;
        DataPartThree = ArrayCopier.acrq(data, offset, offset + length);
        // Without a key pair the integrity key stays null, and ComputeIntegrityHash and ToKeyInfo
        // then receive that null.
        if (keyIvPair != null)
        {
            integrityKey = ArrayCopier.acrp(keyIvPair.GetIvCopy());
        }
    }
    public byte[] ConcatenateParts()
    {
        // Same order as the buffer constructor's parsing; the integrity key is not part of the
        // result.
        return ArrayCopier.acro(new byte[][] { SecretKey, EncryptedVerifier, VerifierHash, DataPartOne, DataPartTwo, DataPartThree });
    }
    public byte[] GetEncryptedVerifier()
    {
        return ArrayCopier.acrp(EncryptedVerifier);
    }
    public byte[] ComputeIntegrityHash()
    {
        return KeyIvPair.ConcatBytes(SecretKey, integrityKey);
    }
    public KeyIvPair ToKeyInfo()
    {
        return new KeyIvPair(GetOwner(), SecretKey, integrityKey);
    }
    public byte[] GetSecretKey()
    {
        return ArrayCopier.acrp(SecretKey);
    }
    public byte[] GetDataPartOne()
    {
        return ArrayCopier.acrp(DataPartOne);
    }
    public byte[] GetDataPartTwo()
    {
        return ArrayCopier.acrp(DataPartTwo);
    }
    public byte[] GetDataPartThree()
    {
        return ArrayCopier.acrp(DataPartThree);
    }
    public byte[] GetIntegrityKey()
    {
        return ArrayCopier.acrp(integrityKey);
    }
    public byte[] GetVerifierHash()
    {
        return ArrayCopier.acrp(VerifierHash);
    }
}

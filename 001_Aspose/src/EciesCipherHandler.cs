/*
 * Curve-bound cipher helper: the constructor turns the curve's kind into a lookup key, and each
 * operation then fetches its codec, transform or key loader by that key. Encryption output and
 * exported key parts are wrapped into key material by the supplied factory, which also supplies
 * the randomness.
 */
using System;

internal sealed class EciesCipherHandler : CipherBase2
{
    protected readonly CryptoFactory2 factory;
    
    protected readonly CurveParameters3 curve;
    
    protected readonly LookupKey lookupKey;
    
    protected readonly bool compressed;
    
    public EciesCipherHandler(CryptoFactory2 factory, CurveParameters3 curve) {
        this.factory = factory;
        this.curve = curve;
        this.lookupKey = ResolveCurveKind(curve);
        this.compressed = curve.IsCompressed();
    }
    
    /// <summary>
    /// Only kinds 512, 513 and 514 are accepted; any other kind throws ArgumentException, so
    /// construction fails for such curves.
    /// </summary>
    public static LookupKey ResolveCurveKind(CurveParameters3 curve) {
        switch (curve.GetKind()) {
            case 512: {
                return LookupKey.Primary;
            }
            case 513: {
                return LookupKey.Secondary;
            }
            case 514: {
                return LookupKey.Tertiary;
            }
            default: {
                throw new ArgumentException(StringTable.GetString(-301607730), StringTable.GetString(-301607897));
            }
        }
    }
    
    public Content CreateEncoder() {
        return new EcDhAgreement(this);
    }
    
    public EncryptedBlock EncryptBlock(CipherInput input, byte[] data) {
        IBlockTransform codec = CodecRegistry.GetCodec(this.lookupKey.Scope());
        codec.Configure(input);
        // The whole array is transformed in one call, from offset 0 over its full length.
        byte[] output = CodecRegistry.TransformBytes(codec, data, 0, data.Length);
        return this.factory.CreateKeyMaterial(output);
    }
    
    public EncryptionKeyHolder DecodePoint(byte[] encoded) {
        return EncryptionKeyHolder.FromEncoded(this.lookupKey, encoded);
    }
    
    public byte[] EncodePointAndKey(EncryptionKeyHolder key, out Decoder decoder) {
        IBlockTransformer transform = CodecRegistry.GetTransform(this.lookupKey.Scope());
        transform.Configure(new CipherAlgorithm(key, this.factory.RandomSource()));
        // The exported pair is split: Item1 is returned to the caller, and Item2 becomes the
        // decoder handed back through the out parameter.
        Tuple<byte[], byte[]> parts = CodecRegistry.ExportParts(transform);
        decoder = this.factory.CreateKeyMaterial(parts.Item2);
        return parts.Item1;
    }
    
    public byte[] EncodePoint(EncryptionKeyHolder key) {
        return key.GetEncoded();
    }
    
    public OperandPair CreateKeyPair() {
        EncryptedPackageLoader loader = new EncryptedPackageLoader();
        // The new key pair is drawn with the factory's random source on the same curve key.
        loader.SetScope(new StyleReference(this.factory.RandomSource(), this.lookupKey));
        return loader.Scope();
    }
    
    public bool IsCompressed() {
        return this.compressed;
    }
}

internal sealed partial class ClientOptions : FlagOperand {
    private CipherContext4 cachedPublicKey;
    /// <summary>
    /// Holds the private key bytes. Every constructor fills all KeySize bytes: randomly, from a
    /// buffer, or from a stream.
    /// </summary>
    private readonly byte[] key = new byte[KeySize];
    public ClientOptions(RandomSource3 random) : base(true) {
        CipherCore3.GeneratePrivateKey(random, key);
    }
    /// <summary>
    /// Validate requires the array to be exactly KeySize long; the key is then copied from offset
    /// 0.
    /// </summary>
    public ClientOptions(byte[] buffer) : this(Validate(buffer), 0) {
    }
    public ClientOptions(byte[] buffer, int offset) : base(true) {
        System.Array.Copy(buffer, offset, key, 0, KeySize);
    }
    public ClientOptions(System.IO.Stream input) : base(true) {
        // A stream that ends before KeySize bytes are read causes an EndOfStreamException.
        if (KeySize != StreamUtil.ReadFully(input, key)) {
            throw new System.IO.EndOfStreamException(StringTable.GetString(-301849734));
        }
    }
    public static readonly int KeySize = CipherCore3.SecretKeySize;
    public static readonly int SignatureSize = CipherCore3.SignatureSize;
    public void CopyKeyTo(byte[] buffer, int offset) {
        System.Array.Copy(key, 0, buffer, offset, KeySize);
    }
    public byte[] GetKeyBytes() {
        return ArrayCopier.Clone(key);
    }
    public void ProcessBlock(CipherCore3.CipherAlgorithm algorithm, byte[] context, byte[] message, int messageOffset, int messageLength, byte[] signature, int signatureOffset) {
        // The public key is derived first and encoded into PublicKeySize bytes, because both
        // signing calls take it together with the private key.
        CipherContext4 publicKeyParameters = this.GetPublicKey();
        byte[] publicKey = new byte[CipherCore3.PublicKeySize];
        publicKeyParameters.Encrypt(publicKey, 0);
        switch (algorithm) {
        // Algorithm 0 signs the message bytes directly. The context is required and may hold at
        // most 255 bytes.
        case (CipherCore3.CipherAlgorithm)0:
            if (context == null) {
                throw new System.ArgumentNullException(StringTable.GetString(-301849779));
            }
            if (context.Length > 255) {
                throw new System.ArgumentOutOfRangeException(StringTable.GetString(-301850438));
            }
            CipherCore3.Sign(key, 0, publicKey, 0, context, message, messageOffset, messageLength, signature, signatureOffset);
            return;
        // Algorithm 1 signs a prehash. The same context rules apply, and in addition messageLength
        // must equal PrehashSize exactly. Only the start offset is passed on.
        case (CipherCore3.CipherAlgorithm)1:
            if (context == null) {
                throw new System.ArgumentNullException(StringTable.GetString(-301850441));
            }
            if (context.Length > 255) {
                throw new System.ArgumentOutOfRangeException(StringTable.GetString(-301850452));
            }
            if (CipherCore3.PrehashSize != messageLength) {
                throw new System.ArgumentOutOfRangeException(StringTable.GetString(-301850471));
            }
            CipherCore3.SignPrehash(key, 0, publicKey, 0, context, message, messageOffset, signature, signatureOffset);
            return;
        default:
            // Any other algorithm value is rejected.
            throw new System.ArgumentOutOfRangeException(StringTable.GetString(-301850474));
        }
    }
    private static CipherContext4 DecodePublicKey(byte[] buffer) {
        // Builds a key context from the public point decoded at offset 0 of buffer.
        return new CipherContext4(CipherCore3.DecodePublicPoint(buffer, 0));
    }
    private static byte[] Validate(byte[] buffer) {
        if (buffer.Length != KeySize) {
            throw new System.ArgumentException(StringTable.GetString(-301850025) + KeySize.ToString(), StringTable.GetString(-301850493));
        }
        return buffer;
    }
}

/// <summary>
/// Builds an encryption dictionary from SecuritySettings. It chooses a hash algorithm from the
/// configured cipher, writes the key length back into the settings, and has the subclass compute
/// keys. It then stores owner and user keys, key length and revision before the subclass completes
/// the dictionary. ComputeKeys must fill ownerKey and userKey, since both are read right after it
/// returns. Revision is 2 unless GetRevision is overridden.
/// </summary>
internal abstract class EncryptionProviderBase : IEncryptionProvider {
    protected readonly SecuritySettings settings;
    protected System.Security.Cryptography.HashAlgorithm hashAlgorithm;
    protected readonly bool encryptMetadata;
    protected byte[] encryptionKey;
    protected byte[] ownerSource;
    protected byte[] ownerKey;
    protected byte[] userSource;
    protected byte[] userKey;
    private readonly int revision;
    protected abstract void CompleteDictionary(INamedValueMap dictionary);
    protected abstract void ComputeKeys(string userPassword, string ownerPassword, INamedValueMap dictionary);
    /// <summary>
    /// encryptMetadata is always true, and settings is stored without a null check.
    /// </summary>
    internal EncryptionProviderBase(SecuritySettings securitySettings) {
        settings = securitySettings;
        encryptMetadata = true;
        revision = 2;
    }
    protected virtual int GetRevision() {
        return revision;
    }
    public INamedValueMap CreateEncryptDictionary(string userPassword, string ownerPassword, EncryptionLevel level, DraneZo.CryptoAlgorithm algorithm) {
        // An algorithm value of -1 throws before any dictionary is built.
        if (settings.Algorithm() == (DraneZo.CryptoAlgorithm)(-1)) {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581120384));
        }
        DraneZo.CryptoAlgorithm configured = settings.Algorithm();
        // For algorithms outside these four, hashAlgorithm keeps its previous value, which is null
        // on a first call.
        if (configured == DraneZo.CryptoAlgorithm.AESx256) {
            hashAlgorithm = DigestAlgorithms.CreateHashAlgorithm(DraneZo.DigestHashAlgorithm.Sha256);
        } else if (configured == DraneZo.CryptoAlgorithm.RC4x40 || configured == DraneZo.CryptoAlgorithm.RC4x128 || configured == DraneZo.CryptoAlgorithm.AESx128) {
            hashAlgorithm = DigestAlgorithms.CreateDefaultHashAlgorithm();
        }
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(settings.Permissions(), default(bool?));
        dictionary.SetChild(StringDecoder2.GetString(1580232699), (IStreamObject)new PathReference(StringDecoder2.GetString(1581245205)));
        // RC4x40 takes the large mask helper and every other algorithm the small one. Each helper
        // gets the level as an int, and the result is written into the shared settings.
        settings.KeyLength(settings.Algorithm() == DraneZo.CryptoAlgorithm.RC4x40 ? EncryptionHelper.MakeKeyMaskLarge((int)level) : EncryptionHelper.MakeKeyMaskSmall((int)level));
        // A null owner password falls back to the user password, so both keys derive from the same
        // string.
        if (ownerPassword == null) {
            ownerPassword = userPassword;
        }
        ComputeKeys(userPassword, ownerPassword, dictionary);
        // Key bytes become Latin-1 strings, one character per byte.
        dictionary.SetChild(StringDecoder2.GetString(1580565986), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(ownerKey), settings.Permissions()));
        dictionary.SetChild(StringDecoder2.GetString(1580565890), (IStreamObject)PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(userKey), settings.Permissions()));
        dictionary.SetChild(StringDecoder2.GetString(1580727666), (IStreamObject)new NumericValue4((double)settings.KeyLength()));
        dictionary.SetChild(StringDecoder2.GetString(1580666656), (IStreamObject)new NumericValue4((double)GetRevision()));
        // Subclass entries are added after every base entry is written.
        CompleteDictionary(dictionary);
        return dictionary;
    }
    protected int GetKeyLength() {
        return EncryptionHelper.GetKeyLength(settings.Algorithm(), 0);
    }
}

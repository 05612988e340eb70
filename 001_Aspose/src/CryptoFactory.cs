/// <summary>
/// Describes a cipher setup as a set of mutable fields and builds one of three preset
/// configurations for a given EncryptionAlgorithm. ForCipher picks the preset, and each preset
/// returns a new instance. Callers then read the values or fill in key, iv and salt, which every
/// preset leaves null. The array setters and getters store and return the same references without
/// copying.
/// </summary>
internal sealed class CryptoFactory {
    private string name;
    private byte[] key;
    private string mode;
    private byte[] iv;
    private string padding;
    private int keySize;
    private int iterations;
    private byte[] salt;
    private string provider;
    private int saltSize;
    private int parallelism;
    private int memoryCost;
    private int threads;
    public CryptoFactory() {
    }
    internal string GetName() {
        return name;
    }
    internal void SetName(string value) {
        name = value;
    }
    internal byte[] GetKey() {
        return key;
    }
    internal void SetKey(byte[] value) {
        key = value;
    }
    internal string GetMode() {
        return mode;
    }
    internal void SetMode(string value) {
        mode = value;
    }
    internal byte[] GetIv() {
        return iv;
    }
    internal void SetIv(byte[] value) {
        iv = value;
    }
    internal string GetPadding() {
        return padding;
    }
    internal void SetPadding(string value) {
        padding = value;
    }
    internal int GetKeySize() {
        return keySize;
    }
    internal void SetKeySize(int value) {
        keySize = value;
    }
    internal int GetIterations() {
        return iterations;
    }
    internal void SetIterations(int value) {
        iterations = value;
    }
    internal byte[] GetSalt() {
        return salt;
    }
    internal void SetSalt(byte[] value) {
        salt = value;
    }
    internal string GetProvider() {
        return provider;
    }
    internal void SetProvider(string value) {
        provider = value;
    }
    internal int GetSaltSize() {
        return saltSize;
    }
    internal void SetSaltSize(int value) {
        saltSize = value;
    }
    internal int GetParallelism() {
        return parallelism;
    }
    internal void SetParallelism(int value) {
        parallelism = value;
    }
    internal int GetMemoryCost() {
        return memoryCost;
    }
    internal void SetMemoryCost(int value) {
        memoryCost = value;
    }
    internal int GetThreads() {
        return threads;
    }
    internal void SetThreads(int value) {
        threads = value;
    }
    /// <summary>
    /// Blowfish preset: key size 16, 1024 iterations and salt size 20. Parallelism, memory cost and
    /// threads stay zero.
    /// </summary>
    private static CryptoFactory CreateBlowfishCfb() {
        return new CryptoFactory(){name = StringTable.GetString(-301405496), mode = StringTable.GetString(-301427394), padding = StringTable.GetString(-301427457), keySize = 16, iterations = 1024, provider = StringTable.GetString(-301380311), saltSize = 20};
    }
    /// <summary>
    /// Shares its padding table entry with the Blowfish preset and its provider entry with the GCM
    /// preset. It uses key size 32, salt size 32 and 100000 iterations.
    /// </summary>
    private static CryptoFactory CreateAes256Cbc() {
        return new CryptoFactory(){name = StringTable.GetString(-301405557), mode = StringTable.GetString(-301427601), padding = StringTable.GetString(-301427457), keySize = 32, iterations = 100000, provider = StringTable.GetString(-301405638), saltSize = 32};
    }
    /// <summary>
    /// Unlike the other presets, this one sets no name and leaves iterations at zero. It fills
    /// parallelism 3, memory cost 65536 and 4 threads instead.
    /// </summary>
    private static CryptoFactory CreateAes256Gcm() {
        return new CryptoFactory(){mode = StringTable.GetString(-301427359), padding = StringTable.GetString(-301427478), parallelism = 3, memoryCost = 65536, threads = 4, keySize = 32, provider = StringTable.GetString(-301405638), saltSize = 32};
    }
    /// <summary>
    /// Any algorithm other than the three listed throws NotSupportedException, and its message ends
    /// with the enum's ToString text.
    /// </summary>
    internal static CryptoFactory ForCipher(EncryptionAlgorithm algorithm) {
        switch (algorithm) {
        case EncryptionAlgorithm.BlowfishCFB:
            return CreateBlowfishCfb();
        case EncryptionAlgorithm.AES256CBC:
            return CreateAes256Cbc();
        case EncryptionAlgorithm.AES256GCM:
            return CreateAes256Gcm();
        default:
            throw new System.NotSupportedException(StringTable.GetString(-301405685) + algorithm.ToString());
        }
    }
}

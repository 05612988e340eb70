/// <summary>
/// Bundles a System.Security.Cryptography hash object with a label and an algorithm name. The name
/// is parsed once into Algorithm by the constructor, and ComputeDigest hashes the whole byte array
/// in one call.
/// </summary>
internal sealed class HashComputer {
    internal readonly string Label;
    internal readonly string AlgorithmName;
    internal readonly System.Security.Cryptography.HashAlgorithm Hasher;
    internal readonly DraneZo.DigestHashAlgorithm Algorithm;

    internal HashComputer(System.Security.Cryptography.HashAlgorithm hasher, string label, string algorithmName) {
        Label = label;
        AlgorithmName = algorithmName;
        Hasher = hasher;
        Algorithm = DigestAlgorithms.ParseDigestAlgorithm(algorithmName);
    }

    internal byte[] ComputeDigest(byte[] data) {
        return Hasher.ComputeHash(data);
    }
}

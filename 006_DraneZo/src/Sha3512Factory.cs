/// <summary>
/// Create returns a new instance typed as the base HashAlgorithm.
/// </summary>
internal sealed class Sha3512Factory : SizedHashAlgorithm {
    internal static System.Security.Cryptography.HashAlgorithm Create() {
        return new Sha3512Factory();
    }
}

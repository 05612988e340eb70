/// <summary>
/// Factory that returns a new HashProvider, a BlockHashAlgorithm, as a HashAlgorithm.
/// </summary>
internal sealed class HashProvider : BlockHashAlgorithm
{
    internal static System.Security.Cryptography.HashAlgorithm Create()
    {
        return new HashProvider();
    }
}

/// <summary>
/// Hashes a byte array by kind: Sha1 uses Sha1Hasher, Sha256 uses a .NET SHA256 instance that is
/// disposed after the call, and any other HashKind throws ArgumentException.
/// </summary>
internal sealed class HashHelper
{
    public HashHelper()
    {
    }

    internal static byte[] ComputeHash2(HashKind algorithmType, byte[] value)
    {
        switch (algorithmType)
        {
            case HashKind.Sha1:
                {
                    return new Sha1Hasher().ComputeHash(value);
                }
            case HashKind.Sha256:
                {
                    using (var hash = System.Security.Cryptography.SHA256.Create())
                    {
                        return hash.ComputeHash(value);
                    }
                }
            default:
                throw new System.ArgumentException("Cannot create hash");
        }
    }
}

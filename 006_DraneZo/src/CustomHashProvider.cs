/*
 * Supplies fresh instances of this BlockHashAlgorithm subclass through a static factory.
 */
using System.Security.Cryptography;


internal sealed class CustomHashProvider : BlockHashAlgorithm
{
    internal static HashAlgorithm CreateHash()
    {
        return new CustomHashProvider();
    }
}

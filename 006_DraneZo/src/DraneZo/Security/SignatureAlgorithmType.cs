/*
 * Lists signature algorithm kinds, including timestamp, with Unknown last.
 */
namespace DraneZo.Security
{
    public enum SignatureAlgorithmType
    {
        Ecdsa,
        Rsa,
        Dsa,
        Timestamp,
        Unknown
    }
}

/*
 * Lists three cryptographic standards: PKCS#1, PKCS#7 and RFC 3161.
 */
namespace DraneZo.Security
{
    public enum CryptographicStandard
    {
        Pkcs1,
        Pkcs7,
        Rfc3161
    }
}

/*
 * Lists validation methods: automatic, OCSP, CRL, or all of them.
 */
namespace DraneZo.Security
{
    public enum ValidationMethod
    {
        Auto,
        Ocsp,
        Crl,
        All
    }
}

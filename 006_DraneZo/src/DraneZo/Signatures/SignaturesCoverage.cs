/*
 * Lists signature coverage states: undefined, entirely signed or partially signed.
 */
namespace DraneZo.Signatures
{
    public enum SignaturesCoverage
    {
        Undefined,
        EntirelySigned,
        PartiallySigned
    }
}

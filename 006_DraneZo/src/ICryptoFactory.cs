/// <summary>
/// Single factory method that turns two strings, a PdfPermission and a CryptoAlgorithm into a cmr.
/// </summary>
interface ICryptoFactory
{
    
    cmr CreateEncryptor(string p0, string p1, DraneZo.PdfPermission p2, DraneZo.CryptoAlgorithm p3);
}

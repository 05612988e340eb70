/// <summary>
/// Builds an IDictionaryNode from two strings, a PdfPermission and a CryptoAlgorithm.
/// </summary>
internal interface IEncryptionFactory
{
	IDictionaryNode CreateEncryption(string p0, string p1, DraneZo.PdfPermission p2, DraneZo.CryptoAlgorithm p3);
}

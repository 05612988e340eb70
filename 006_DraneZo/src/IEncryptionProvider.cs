/// <summary>
/// Builds an encrypt dictionary from user and owner passwords, permissions and an algorithm.
/// </summary>
internal interface IEncryptionProvider
{
INamedNodeCollection BuildEncryptDictionary(string userPassword, string ownerPassword, DraneZo.PdfPermission permissions, DraneZo.CryptoAlgorithm algorithm);
}

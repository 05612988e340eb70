/// <summary>
/// Applies owner and user passwords, a permission and an algorithm, and returns a document
/// collection.
/// </summary>
internal interface IEncryptionOptions
{
	IDocumentCollection ApplyEncryption(string ownerPassword, string userPassword, DraneZo.PdfPermission permission,
		DraneZo.CryptoAlgorithm algorithmr);
}

using DraneZo;

internal interface ISecurityHandler
{
	/// <summary>
	/// User and owner passwords are both plain strings, so passing them swapped still compiles.
	/// </summary>
	INamedNodeCollection Encrypt(string userPassword, string ownerPassword, PdfPermission permissions, CryptoAlgorithm algorithm);
}

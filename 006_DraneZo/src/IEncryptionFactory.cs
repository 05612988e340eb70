using DraneZo;

using DraneZo.Facades;

using DraneZo.Annotations;

/// <summary>
/// Builds the encryption entries from two strings, a permission value and an algorithm.
/// </summary>
internal interface IEncryptionFactory {
    INameValueMap CreateEncryption(string arg0, string arg1, DraneZo.PdfPermission arg2, DraneZo.CryptoAlgorithm arg3);
}

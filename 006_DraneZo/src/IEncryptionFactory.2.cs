/// <summary>
/// Builds an encryption dictionary from both passwords, the permission flags and an algorithm.
/// </summary>
internal interface IEncryptionFactory
{
    IObjectDictionary CreateEncryption(string userPassword, string ownerPassword, ColorMaskFlags permissions, DraneZo.CryptoAlgorithm algorithm);
}

/// <summary>
/// Encryption related work performed during save operation.
/// </summary>
internal interface ICryptoFactory
{
    /// <param name="userPassword">User password.</param>
    /// <param name="ownerPassword">Owner password.</param>
    /// <param name="encryptionInfo">Encryption information.</param>
    /// <param name="algorithm">The algorithm for encryption.</param>
    IPropertyMap CreateCrypto(
        string userPassword, string ownerPassword, ICryptoKey encryptionInfo, DraneZo.CryptoAlgorithm algorithm);
}

/// <summary>
/// Builds an IPdfDictionary from user and owner passwords, flags and an algorithm.
/// </summary>
internal interface ICryptoProvider
{
    IPdfDictionary CreateKey(string userPassword, string ownerPassword, ObjectFlags flags, DraneZo.CryptoAlgorithm algorithm);
}

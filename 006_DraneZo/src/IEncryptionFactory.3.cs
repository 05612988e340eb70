/// <summary>
/// Builds a PDF dictionary from user and owner passwords, permissions and a crypto algorithm.
/// </summary>
internal interface IEncryptionFactory
    {
        IPdfDictionary Create(string userPassword, string ownerPassword, DraneZo.PdfPermission permissions, DraneZo.CryptoAlgorithm algorithm);
    }

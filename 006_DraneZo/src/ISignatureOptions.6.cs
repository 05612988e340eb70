/// <summary>
/// Signing settings: the digest algorithm and SignHash can be read and replaced, while Reason,
/// Location, IsLtv and AlgorithmInfo can only be read.
/// </summary>
internal interface ISignatureOptions
{
    global::DraneZo.DigestHashAlgorithm DigestAlgorithm();

    void DigestAlgorithm(global::DraneZo.DigestHashAlgorithm p0);

    global::System.String Reason();

    global::System.String Location();

    global::System.Boolean IsLtv();

    global::DraneZo.Forms.SignHash SignHash();

    void SignHash(
        global::DraneZo.Forms.SignHash p0);

    /// <summary>
    /// Revocation data is returned as a list of lists of byte arrays; the method takes a Stream, a
    /// String and OcspSettings.
    /// </summary>
    global::System.Collections.Generic.IList<global::System.Collections.Generic.List<System.Byte[]>> GetRevocationData(
        global::System.IO.Stream p0,
        global::System.String p1,
        global::DraneZo.OcspSettings p2);

    /// <summary>
    /// Validate takes raw bytes and ValidationOptions, returns a Boolean and gives a
    /// ValidationResult through its out parameter.
    /// </summary>
    global::System.Boolean Validate(
        global::System.Byte[] p0,
        global::DraneZo.Security.ValidationOptions p1,
        out global::DraneZo.Security.ValidationResult p2);

    global::DraneZo.Security.SignatureAlgorithmInfo AlgorithmInfo();
}

namespace Aspose.Rendering.Pdf
{
    /// <summary>
    /// The digital signature hash algorithm.
    /// </summary>
    internal enum PdfDigitalSignatureHashAlgorithmCore
    {
        /// <summary>
        /// SHA1
        /// </summary>
        Sha1,

        /// <summary>
        /// SHA256
        /// </summary>
        Sha256,

        /// <summary>
        /// SHA384
        /// </summary>
        Sha384,

        /// <summary>
        /// SHA512
        /// </summary>
        Sha512,

        /// <summary>
        /// MD5 (not secure)
        /// </summary>
        Md5
    }
}

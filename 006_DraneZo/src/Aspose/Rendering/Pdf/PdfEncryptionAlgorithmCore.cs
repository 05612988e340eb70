namespace Aspose.Rendering.Pdf
{
    /// <summary>
    ///  Specifies the cryptographic algorithm for PDF document encryption.
    /// </summary>
    internal enum PdfEncryptionAlgorithmCore
    {
        /// <summary>
        /// RC4 40bit encryption.
        /// </summary>
        RC4_40,

        /// <summary>
        /// RC4 128bit encryption.
        /// </summary>
        RC4_128
    }
}

namespace DraneZo
{
    /// <summary>
    /// Specifies the operations that are permitted when a document is opened with the user access level.
    /// </summary>
    [System.Flags]
    internal enum PdfPermission
    {
        /// <summary>
        /// Document can be printed.
        /// </summary>
        PrintDocument = 0x0004,

        /// <summary>
        /// Document can be modified.
        /// </summary>
        ModifyContent = 0x0008,

        /// <summary>
        /// Document can be extracted.
        /// </summary>
        ExtractContent = 0x0010,

        /// <summary>
        /// Document can be modified annotation.
        /// </summary>
        ModifyTextAnnotations = 0x0020,

        /// <summary>
        /// A bit is set in the TU section of the Encrypt dictionary.
        /// </summary>
        /// <remarks>Document's content can be extracted for accessibility.</remarks>
        ExtractContentWithDisabilities = 0x0200,

        /// <summary>
        /// Document can be filled.
        /// </summary>
        FillForm = 0x0100,

        /// <summary>
        /// Document can be assembled.
        /// </summary>
        AssembleDocument = 0x0400,

        /// <summary>
        /// Document can be printed in full quality.
        /// </summary>
        PrintingQuality = 0x0800
    }
}

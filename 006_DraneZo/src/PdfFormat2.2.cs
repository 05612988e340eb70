/// <summary>
/// Members are numbered from zero, so default is Pdf15; reordering changes their numbers.
/// </summary>
internal enum PdfFormat2
{
    /// <summary>
    /// PDF 1.5
    /// </summary>
    Pdf15,

    /// <summary>
    /// PDF/A 1a
    /// </summary>
    PdfA1a,

    /// <summary>
    /// PDF/A 1b
    /// </summary>
    PdfA1b,
}

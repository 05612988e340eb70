/// <summary>
/// PDF specifictaion version. Also used for PDF/A format specifying' 
/// </summary>
enum PdfStandard
{
    /// <summary>
    /// PDF version 1.5
    /// </summary>
    Pdf15,

    /// <summary>
    /// PDF/A-1a version
    /// </summary>
    PdfA1a,

    /// <summary>
    /// PDF/A-1b version
    /// </summary>
    PdfA1b
}

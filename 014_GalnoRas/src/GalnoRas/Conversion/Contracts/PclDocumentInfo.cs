/*
 * Reports a PCL document's page count, read from the loaded document, alongside the base format
 * and size facts.
 */
using DraneZo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents PCL file information
    /// </summary>
    public class PclDocumentInfo : DocumentInfo
    {
        internal PclDocumentInfo(Document document, FileType format, long size) : base(format, size)
        {
            // This replaces the default of 1 set by the DocumentInfo constructor.
            PagesCount = document.Pages.Count;
        }
    }
}

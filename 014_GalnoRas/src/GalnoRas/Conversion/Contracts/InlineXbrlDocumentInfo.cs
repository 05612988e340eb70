/*
 * Carries only the base facts: format extension, size, current UTC creation time and a page count
 * of 1.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Class InlineXbrlDocumentInfo.
    /// </summary>
    public class InlineXbrlDocumentInfo : DocumentInfo
    {
        internal InlineXbrlDocumentInfo (FileType format, long size) : base(format, size)
        {
        }
    }
}

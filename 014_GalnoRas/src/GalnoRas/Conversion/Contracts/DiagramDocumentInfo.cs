using Aspose.Diagram;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents Diagram File information
    /// </summary>
    public class DiagramDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Initializes a new instance of the DiagramDocumentInfo class
        /// </summary>
        internal DiagramDocumentInfo(Diagram diagram, FileType format, long size) : base(format, size)
        {
            // Overrides the base default of one page with the diagram's page count.
            PagesCount = diagram.Pages.Count;
        }
    }
}

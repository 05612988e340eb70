// Stand-in for the PDF SDK "Pdfium.Net" (assembly Patagames.Pdf): the enums its callers name.
using System;

namespace Patagames.Pdf.Enums
{
    /// <summary>Rotation of a page when it is rendered.</summary>
    public enum PageRotate
    {
        Normal = 0
    }

    /// <summary>What a page render draws besides the page content.</summary>
    [Flags]
    public enum RenderFlags
    {
        /// <summary>Draw the page's annotations too.</summary>
        FPDF_ANNOT = 0x01
    }

    /// <summary>How a document is written. The stand-in always writes a complete file.</summary>
    public enum SaveFlags
    {
        Incremental = 1,
        NoIncremental = 2
    }
}

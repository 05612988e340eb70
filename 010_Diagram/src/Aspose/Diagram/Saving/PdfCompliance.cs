/*
 * PDF compliance levels Pdf15, PdfA1a and PdfA1b, numbered 0 to 2.
 */
namespace Aspose.Diagram.Saving {
    public enum PdfCompliance {
        Pdf15,
        PdfA1a,
        PdfA1b,
    }
}

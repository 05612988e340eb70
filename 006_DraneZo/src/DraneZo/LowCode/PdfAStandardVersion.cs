/*
 * Lists PDF/A conformance levels from part 1 to part 4, with Auto first as the value 0.
 */
namespace DraneZo.LowCode
{
    public enum PdfAStandardVersion
    {
        Auto,
        PDF_A_1A,
        PDF_A_1B,
        PDF_A_2A,
        PDF_A_2B,
        PDF_A_2U,
        PDF_A_3A,
        PDF_A_3B,
        PDF_A_3U,
        PDF_A_4,
        PDF_A_4E,
        PDF_A_4F
    }
}

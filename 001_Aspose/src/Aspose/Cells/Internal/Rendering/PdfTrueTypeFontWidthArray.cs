/*
 * Writes a preformatted glyph-width string as the whole body of its own indirect object, so the
 * caller must supply complete PDF array text; no dictionary or brackets are added.
 */
namespace Aspose.Cells.Internal.Rendering
{
    internal class PdfTrueTypeFontWidthArray : PdfIndirectObject
    {
        #region Declarations

        private string mGlyphWidths;

        #endregion Declarations

        internal PdfTrueTypeFontWidthArray(PdfContext context, string glyphWidths) : base(context)
        {
            mGlyphWidths = glyphWidths;
        }
        #region write 函数
        public override void WriteToPdf(PdfIndirectObjectWriter writer)
        {
            writer.WriteStartIndirect(this);
            // The string is written as is, so an empty value produces an indirect object with no
            // content.
            writer.Write(mGlyphWidths);
            writer.WriteEndIndirect();
        }
        #endregion
    }
}

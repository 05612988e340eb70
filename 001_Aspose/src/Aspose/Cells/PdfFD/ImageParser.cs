/*
 * State for an image code: it drops the first two characters of the text, adds the picture section
 * and returns to startParser.
 */
namespace Aspose.Cells.PdfFD
{
    internal class ImageParser : HFState
    {
        public ImageParser( HFExpressionParser hfStringParser )
        {
            parser = hfStringParser;
        }

        public override HFResult ParseString(ref string strText )
        {
            strText = strText.Substring(2);
            parser.AddImageSection();
            parser.currentParser = parser.startParser;
            return HFResult.OK;
        }
    }
}

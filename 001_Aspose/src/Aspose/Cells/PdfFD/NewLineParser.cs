/*
 * State for one line-break character: it drops that character, flushes pending text and opens a
 * new line. When the break ends the input, it adds an empty section so the last line keeps a
 * height.
 */
namespace Aspose.Cells.PdfFD
{
    internal class NewLineParser:HFState
    {
        public NewLineParser( HFExpressionParser hfStringParser )
        {
            parser = hfStringParser;
        }

        public override HFResult ParseString(ref string strText)
        {
            strText = strText.Substring(1);
            parser.AddStringSection();
            parser.NewLine();

            if (strText.Length < 1)
            {
                parser.strOutput = "";
                parser.AddStringSection();
            }

            parser.currentParser = parser.startParser;
            return HFResult.OK;
        }
    }
}

/*
 * Dispatch state: it looks at the first character without consuming it and picks the next state.
 * '\n' or '\r' selects the line-break state, '&' the control state, and anything else the
 * plain-text state. Empty text returns ERROR, which ends ParseString's loop.
 */
namespace Aspose.Cells.PdfFD
{
    internal class StartParser : HFState
    {
        public StartParser( HFExpressionParser hfStringParser )
        {
            parser = hfStringParser;
        }

        public override HFResult ParseString(ref string strText)
        {
            if (strText.Length == 0)	
                return HFResult.ERROR;


            switch (strText[0])
            {
                case '\n':
                case '\r':
                    parser.currentParser =parser .newLineParser ;
                    break;
                case '&':
                    parser.currentParser = parser.controlParser;
                    break;
                default:
                    parser.currentParser = parser.stringParser;
                    break;
            }

            return HFResult.OK;
        }
    }
}

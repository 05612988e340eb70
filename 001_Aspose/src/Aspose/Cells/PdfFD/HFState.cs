/*
 * Base for each parser state: it consumes a prefix of the text, by ref, for its shared parser.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.PdfFD
{
    internal abstract class HFState
    {
        //HFExpressionParse
        [CXXRawPointerMember]
        internal HFExpressionParser parser = null;
        [JavaThrows(true)]
        public abstract HFResult ParseString(ref string strText);
    }
}

/*
 * Holds one run of text together with the font it uses.
 */
using System.Drawing;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSRichTextInfo
    {
        internal string Text;
        internal Font Font;

    }
}

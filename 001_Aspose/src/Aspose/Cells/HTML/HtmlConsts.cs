/*
 * Two bit masks: one covers the low eight bits, the other the single bit just above them.
 */
namespace Aspose.Cells.HTML
{
    internal class HtmlConsts
    {
        internal static int CloneNodeMask = 0x100;
        internal static int TagTypeMask = 0xff;
    }
}

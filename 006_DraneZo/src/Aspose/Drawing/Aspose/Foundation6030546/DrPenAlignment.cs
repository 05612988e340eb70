/*
 * Lists pen alignments, Center at 0 through Right at 4, Center being the default.
 */
namespace Aspose.Drawing.Aspose.Foundation6030546
{
    internal enum DrPenAlignment
    {
        Center,
        Inset,
        Outset,
        Left,
        Right,
    }
}

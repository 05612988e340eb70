/*
 * Gives marquee direction; Reverse is 0, so a default value means Reverse.
 */
namespace Aspose.CSSOld.Model
{
    internal enum MarqueeDirection
    {
        Reverse,
        Forward,
    }
}

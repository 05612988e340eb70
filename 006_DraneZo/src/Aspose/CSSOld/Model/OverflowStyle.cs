/*
 * Lists overflow interaction styles, from Scrollbar at 0 to Marquee at 3.
 */
namespace Aspose.CSSOld.Model
{
    internal enum OverflowStyle
    {
        Scrollbar,
        Panner,
        Move,
        Marquee,
    }
}

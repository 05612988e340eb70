/*
 * Lists marquee motion styles; Scroll is 0, so it is the default value.
 */
namespace Aspose.CSSOld.Model
{
    internal enum MarqueeStyle
    {
        Scroll,
        Slide,
        Alternate,
    }
}

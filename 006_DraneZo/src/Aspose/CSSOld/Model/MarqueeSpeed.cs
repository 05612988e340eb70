/*
 * Orders marquee speeds from Slow at 0 to Fast at 2.
 */
namespace Aspose.CSSOld.Model
{
    internal enum MarqueeSpeed
    {
        Slow,
        Normal,
        Fast,
    }
}

/*
 * Extension methods cast between PixelFormatKind and the System.Drawing PixelFormat by numeric
 * value, without any range check.
 */
using System.Drawing.Imaging;

internal static class PixelFormatConversions
{
    internal static PixelFormat ToNative(this PixelFormatKind src)
    {
        return (PixelFormat)src;
    }

    internal static PixelFormatKind ToFormat(this PixelFormat src)
    {
        return (PixelFormatKind)src;
    }
}

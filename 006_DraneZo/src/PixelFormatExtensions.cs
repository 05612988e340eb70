/*
 * Converts both ways between NativePixelFormat and PixelFormat by a plain cast, so the numeric
 * value passes through unchanged and unchecked.
 */
using System.Drawing.Imaging;
internal static class PixelFormatExtensions
{
    internal static PixelFormat ToPixelFormat(this NativePixelFormat format) => (PixelFormat)format;
    internal static NativePixelFormat ToNativePixelFormat(this PixelFormat format) => (NativePixelFormat)format;
}

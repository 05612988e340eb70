/*
 * A plain mutable record of image header values: width, height, depth, channel count, a long data
 * offset, and long frame and total sizes.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics.CodeAnalysis;
using DraneZo.Text;
using DraneZo;
using System.Runtime.CompilerServices;

internal sealed class HeaderInfo
{
    public int Width;
    public long DataOffset;
    public int Height;
    public int Depth;
    public int Channels;
    public long FrameSize;
    public long TotalSize;
}

/*
 * Declares a base for encoders that turn a PixelBuffer into bytes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal abstract class ByteArrayEncoder
{
    public abstract byte[] Encode(PixelBuffer buffer, int quality);
}

/*
 * COM-visible abstract decoder that turns a DecodeContext and a length into decoded bytes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal abstract class ImageDecoder
{
    public abstract byte[] Decode(DecodeContext context, int length);
}

/*
 * COM-visible image kinds numbered from 1, so default(ImageKind2), which is zero, matches no named
 * member.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal enum ImageKind2
{
    Jpeg = 1,
    Png   = 2,
    Bmp   = 3,
    Gif   = 4,
    Tiff  = 5
}

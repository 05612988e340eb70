/*
 * COM-visible image formats numbered 1 to 6, so default(ImageFileFormat), which is 0, names no
 * member.
 */
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)3)]
internal enum ImageFileFormat
{
Jpeg = 1,
Png = 2,
Bmp = 3,
Gif = 4,
Tiff = 5,
Webp = 6
}

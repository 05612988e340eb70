namespace Aspose.Html.Drawing.WebP.Internal.Codec.Enums
{
    /// <summary>
    /// Each value is a four-byte chunk tag read as a big-endian integer, so a tag read from the
    /// stream can be compared or cast to this type directly.
    /// </summary>
    internal enum Vp8Type
    {
        /// <summary>
        /// The fourth byte of the tag is a space, which separates this lossy tag from the lossless
        /// and extended tags that share its first three bytes.
        /// </summary>
        Lossy = 0x56503820,        // Lossy WebP frame. (big endian: 0x56, 0x50, 0x38, 0x20(VP8 ' ')).
        Lossless = 0x5650384C,     // Lossless WebP frame. (big endian: 0x56, 0x50, 0x38, 0x4C(VP8L)).
        Extended = 0x56503858,     // Extended WebP frame. (big endian: 0x56, 0x50, 0x38, 0x58(VP8X)).
        Anim = 0x414e494d,         // Animated WebP frame. (big endian: 0x41, 0x4E, 0x49, 0x4D(ANIM))
        Anmf = 0x414e4d46,         // Animated WebP frame data. (big endian: 0x41, 0x4E, 0x4D, 0x46(ANMF)).
        Alph = 0x414C5048,         // Alpha WebP frame. (big endian: 0x41, 0x4C, 0x50, 0x48(ALPH)).
        Xmp = 0x584D5020,          // Extended metadata (XMP). (big endian: 0x58, 0x4D, 0x50, 0x20(XMP ' ')).
        Exif = 0x45584946,         // Exif metadata. (big endian: 0x45, 0x58, 0x49, 0x46(EXIF)).
        Iccp = 0x49434350,         // Color profile data. (big endian: 0x49, 0x43, 0x43, 0x50(ICCP)).
    }
}

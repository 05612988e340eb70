/*
 * Color modes stored as byte codes; values skip from 4 to 7, so 5 and 6 have no member.
 */
namespace GalnoRas.Metadata.Xmp.Schemas.Photoshop
{
    /// <summary>
    /// http://www.adobe.com/devnet/xmp/pdfs/XMPSpecificationPart2.pdf
    /// </summary>
    public enum ColorMode : byte
    {
        Bitmap = 0,

        Gray_Scale = 1,

        Indexed_Color = 2,

        /// <summary>
        /// (D65 White Point)
        /// </summary>
        RGB = 3,

        CMYK = 4,

        Multi_Channel = 7,

        Duotone = 8,

        LAB_Color = 9
    }
}

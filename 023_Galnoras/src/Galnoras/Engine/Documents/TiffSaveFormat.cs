/*
 * TIFF save targets; Tiff and Tif share 5, and Pdf is 6.
 */
namespace Galnoras.Engine.Documents
{
    public enum TiffSaveFormat
    {
        Jpg = 0,

        Jpeg = 1,

        Png = 2,

        Gif = 3,

        Bmp = 4,

        Tiff = 5,

        Tif = 5,

        Pdf = 6
    }
}

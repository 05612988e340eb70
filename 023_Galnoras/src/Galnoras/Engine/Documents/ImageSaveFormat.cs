/*
 * Image save formats; Tiff and Tif share 5, while Jpg 0 and Jpeg 1 differ.
 */
namespace Galnoras.Engine.Documents
{
    public enum ImageSaveFormat
    {
        Jpg = 0,

        Jpeg = 1,

        Png = 2,

        Gif = 3,

        Bmp = 4,

        Tiff = 5,

        Tif = 5,

        Ico = 6,

        Pdf = 7
    }
}

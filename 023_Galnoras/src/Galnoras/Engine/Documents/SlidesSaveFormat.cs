/*
 * Presentation save formats with shared values: Pps and Ppt 0, Tif and Tiff 5, Jpeg and Jpg 6.
 */
namespace Galnoras.Engine.Documents
{
    public enum SlidesSaveFormat
    { 
        Pps = 0,

        Ppt = 0,

        Pdf,

        Xps,

        Pptx,

        Ppsx,

        Tif = 5,

        Tiff = 5,

        Jpeg = 6,

        Jpg = 6
    }
}

using ZenbeMex;
using ZenbeMex.Saving;
using Aspose.Note;

using Aspose.Diagram;
using Aspose.Cells.Drawing;
using DraneZo.Devices;

using System.Drawing.Imaging;

namespace GalnoRas.Merger
{
    sealed class ExportFormatMapper {
        internal static ZenbeMex.SaveFormat GetWordsSaveFormat(DisplayLevel imageType) {
            switch (imageType) {
                case DisplayLevel.Bmp:
                    return ZenbeMex.SaveFormat.Bmp;
                case DisplayLevel.Jpg:
                    return ZenbeMex.SaveFormat.Jpeg;
                default:
                    return ZenbeMex.SaveFormat.Png;
            }
        }
        internal static Aspose.Note.SaveFormat GetNoteSaveFormat(DisplayLevel imageType) {
            switch (imageType) {
                case DisplayLevel.Bmp:
                    return Aspose.Note.SaveFormat.Bmp;
                case DisplayLevel.Jpg:
                    return Aspose.Note.SaveFormat.Jpeg;
                default:
                    return Aspose.Note.SaveFormat.Png;
            }
        }
        internal static Aspose.Diagram.SaveFileFormat GetDiagramSaveFormat(DisplayLevel imageType) {
            switch (imageType) {
                case DisplayLevel.Bmp:
                    return Aspose.Diagram.SaveFileFormat.BMP;
                case DisplayLevel.Jpg:
                    return Aspose.Diagram.SaveFileFormat.JPEG;
                default:
                    return Aspose.Diagram.SaveFileFormat.PNG;
            }
        }
        internal static System.Drawing.Imaging.ImageFormat GetImageFormat(DisplayLevel imageType) {
            switch (imageType) {
                case DisplayLevel.Bmp:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case DisplayLevel.Jpg:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                default:
                    return System.Drawing.Imaging.ImageFormat.Png;
            }
        }
        internal static Aspose.Cells.Drawing.ImageType GetCellsImageType(DisplayLevel imageType) {
            switch (imageType) {
                case DisplayLevel.Bmp:
                    return Aspose.Cells.Drawing.ImageType.Bmp;
                case DisplayLevel.Jpg:
                    return Aspose.Cells.Drawing.ImageType.Jpeg;
                default:
                    return Aspose.Cells.Drawing.ImageType.Png;
            }
        }
        internal static DraneZo.Devices.ImageDevice CreateImageDevice(DisplayLevel imageType, int left, int top, DraneZo.Devices.Resolution resolution) {
            switch (imageType) {
                case DisplayLevel.Bmp:
                    return new DraneZo.Devices.BmpDevice(left, top, resolution);
                case DisplayLevel.Jpg:
                    return new DraneZo.Devices.JpegDevice(left, top, resolution);
                default:
                    return new DraneZo.Devices.PngDevice(left, top, resolution);
            }
        }
    }
}

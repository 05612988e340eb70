/*
 * Interpolation modes from Invalid at -1 through HighQualityBicubic at 7, with Default at 0.
 */
namespace Aspose.Diagram.Saving {
    public enum InterpolationMode {
        Invalid = -1,
        Default = 0,
        Low = 1,
        High = 2,
        Bilinear = 3,
        Bicubic = 4,
        NearestNeighbor = 5,
        HighQualityBilinear = 6,
        HighQualityBicubic = 7,
    }
}

/*
 * Rotation types 0 to 6; unlike most enums here, Undefined is 7, not int.MinValue.
 */
namespace Aspose.Diagram {
    public enum RotationTypeValue {
        None,
        Parallel,
        Perspective,
        ObliqueFromTopLeft,
        ObliqueFromTopRight,
        ObliqueFromBottomLeft,
        ObliqueFromBottomRight,
        Undefined = 7,
    }
}

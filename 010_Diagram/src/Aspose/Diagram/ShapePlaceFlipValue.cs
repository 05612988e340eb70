/*
 * Flip values 0, 1, 2, 4 and 8, so 3 and 5 to 7 are unnamed.
 */
namespace Aspose.Diagram {
    public enum ShapePlaceFlipValue {
        UsePageDefault,
        FlipHorizontal,
        FlipVertical,
        Flip90DegreeIncrementBetween0And270 = 4,
        NoFlip = 8,
        Undefined = int.MinValue,
    }
}

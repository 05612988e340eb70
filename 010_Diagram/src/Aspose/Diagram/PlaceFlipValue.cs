/*
 * Place flip choices 0 to 4, DefaultNoFlip first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PlaceFlipValue {
        DefaultNoFlip,
        FlipHorizontal,
        FlipVertical,
        Flip90Increments,
        NoFlip,
        Undefined = int.MinValue,
    }
}

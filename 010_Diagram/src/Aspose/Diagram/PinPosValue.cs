/*
 * Nine pin positions in row order, TopLeft 0 to BottomRight 8, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum PinPosValue {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        CenterCenter,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        Undefined = int.MinValue,
    }
}

/*
 * Nine rectangle alignments numbered 0 to 8 in alphabetical order, Bottom first.
 */
namespace Aspose.Diagram {
    public enum RectangleAlignmentType {
        Bottom,
        BottomLeft,
        BottomRight,
        Center,
        Left,
        Right,
        Top,
        TopLeft,
        TopRight,
    }
}

/*
 * Five picture alignments with explicit numbers 0 to 4; TopLeft is the default.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlPictureAlignmentType {
        TopLeft = 0,
        TopRight = 1,
        Center = 2,
        BottomLeft = 3,
        BottomRight = 4,
    }
}

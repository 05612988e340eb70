/*
 * Picture positions with large, non-sequential explicit values, so each member keeps its number
 * whatever its place in the list; 0 names no member.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlPicturePositionType {
        LeftTop = 131072,
        LeftCenter = 327683,
        LeftBottom = 524294,
        RightTop = 2,
        RightCenter = 196613,
        RightBottom = 393224,
        AboveLeft = 393216,
        AboveCenter = 458753,
        AboveRight = 524290,
        BelowLeft = 6,
        BelowCenter = 65543,
        BelowRight = 131080,
        Center = 262148,
    }
}

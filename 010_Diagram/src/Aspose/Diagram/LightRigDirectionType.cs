/*
 * Eight light rig directions numbered 0 to 7, Bottom first.
 */
namespace Aspose.Diagram {
    public enum LightRigDirectionType {
        Bottom,
        BottomLeft,
        BottomRight,
        Left,
        Right,
        Top,
        TopLeft,
        TopRight,
    }
}

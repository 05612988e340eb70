/*
 * Line jump Y-direction choices Defaultleft, Left and Right as 0 to 2, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PageLineJumpDirYValue {
        Defaultleft,
        Left,
        Right,
        Undefined = int.MinValue,
    }
}

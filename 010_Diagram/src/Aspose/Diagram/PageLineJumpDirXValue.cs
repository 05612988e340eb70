/*
 * Line jump X-direction choices DefaultUp, Up and Down as 0 to 2, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PageLineJumpDirXValue {
        DefaultUp,
        Up,
        Down,
        Undefined = int.MinValue,
    }
}

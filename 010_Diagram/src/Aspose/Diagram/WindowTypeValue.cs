/*
 * Window types numbered 1 to 4; 0, the default, names no member.
 */
namespace Aspose.Diagram {
    public enum WindowTypeValue {
        Drawing = 1,
        Stencil = 2,
        Sheet = 3,
        Icon = 4,
        Undefined = int.MinValue,
    }
}

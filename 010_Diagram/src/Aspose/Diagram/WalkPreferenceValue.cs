/*
 * Four walk preferences numbered 0 to 3, side-to-side first, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum WalkPreferenceValue {
        SideToSideConnections,
        TopToSideOrBottomToSideConnections,
        SideToTopOrSideToBottomConnections,
        TopToBottomConnections,
        Undefined = int.MinValue,
    }
}

/*
 * Eight layout directions, numbered 0 to 7, with TopToBottom as the default.
 */
namespace Aspose.Diagram.AutoLayout {
    public enum LayoutDirection {
        TopToBottom,
        BottomToTop,
        LeftToRight,
        RightToLeft,
        DownThenRight,
        RightThenDown,
        LeftThenDown,
        DownThenLeft,
    }
}

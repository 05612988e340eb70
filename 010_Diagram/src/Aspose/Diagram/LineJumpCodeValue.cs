/*
 * Line jump codes 0 to 5; Undefined sits at int.MinValue, clear of them.
 */
namespace Aspose.Diagram {
    public enum LineJumpCodeValue {
        None,
        HorizontalLines,
        VerticalLines,
        LastRoutedLine,
        LastDisplayedLine,
        FirstDisplayedLine,
        Undefined = int.MinValue,
    }
}

/*
 * Place styles 0 to 6, DefaultRadial first and Circular last, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum PlaceStyleValue {
        DefaultRadial,
        TopToBottom,
        LeftToRight,
        Radial,
        BottomToTop,
        RightToLeft,
        Circular,
        Undefined = int.MinValue,
    }
}

/*
 * Vertical alignments Top 0, Middle 1 and Bottom 2, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum VerticalAlignValue {
        Top,
        Middle,
        Bottom,
        Undefined = int.MinValue,
    }
}

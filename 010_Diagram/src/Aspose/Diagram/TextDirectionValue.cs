/*
 * Text directions Horizontal 0 and Vertical 1, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum TextDirectionValue {
        Horizontal,
        Vertical,
        Undefined = int.MinValue,
    }
}

/*
 * Vertical justification 0 to 2, TopJustified first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum YJustifyValue {
        TopJustified,
        Centered,
        BottomJustified,
        Undefined = int.MinValue,
    }
}

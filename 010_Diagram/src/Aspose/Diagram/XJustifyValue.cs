/*
 * Horizontal justification 0 to 2, LeftJustified first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum XJustifyValue {
        LeftJustified,
        Centered,
        RightJustified,
        Undefined = int.MinValue,
    }
}

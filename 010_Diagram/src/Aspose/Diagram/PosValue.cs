/*
 * Text positions Normal 0, Superscript 1, Subscript 2, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum PosValue {
        NormalPosition,
        Superscript,
        Subscript,
        Undefined = int.MinValue,
    }
}

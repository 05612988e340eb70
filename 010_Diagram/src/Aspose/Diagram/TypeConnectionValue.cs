/*
 * Connection directions 0 to 2, InwardOutward last, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum TypeConnectionValue {
        Inward,
        Outward,
        InwardOutward,
        Undefined = int.MinValue,
    }
}

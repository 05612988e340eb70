/*
 * Shape shadow types 0 to 3, UsePage first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum ShapeShdwTypeValue {
        UsePage,
        Simple,
        Oblique,
        Inner,
        Undefined = int.MinValue,
    }
}

/*
 * Plow codes 0 to 2, UsePageDefault first, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum ShapePlowCodeValue {
        UsePageDefault,
        NomoveShape,
        MoveShape,
        Undefined = int.MinValue,
    }
}

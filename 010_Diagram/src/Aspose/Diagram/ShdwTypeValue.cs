/*
 * Shadow types Simple 0 and Oblique 1, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum ShdwTypeValue {
        Simple,
        Oblique,
        Undefined = int.MinValue,
    }
}

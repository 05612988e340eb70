/*
 * Ruler densities 8, 16 and 32, each double the last, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum RulerDensityValue {
        Coarse = 8,
        Normal = 16,
        Fine = 32,
        Undefined = int.MinValue,
    }
}

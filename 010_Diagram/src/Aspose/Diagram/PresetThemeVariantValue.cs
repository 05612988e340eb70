/*
 * Four theme variants numbered 0 to 3, Variant1 being 0.
 */
namespace Aspose.Diagram {
    public enum PresetThemeVariantValue {
        Variant1,
        Variant2,
        Variant3,
        Variant4,
    }
}

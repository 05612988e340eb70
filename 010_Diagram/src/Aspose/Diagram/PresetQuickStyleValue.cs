/*
 * Quick style variants fixed at 100 to 103; 0 matches no member.
 */
namespace Aspose.Diagram {
    public enum PresetQuickStyleValue {
        VariantStyle1 = 100,
        VariantStyle2 = 101,
        VariantStyle3 = 102,
        VariantStyle4 = 103,
    }
}

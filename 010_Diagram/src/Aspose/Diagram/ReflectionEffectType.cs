/*
 * Reflection effects numbered 0 to 10: None 0, Custom 1, then nine presets in touching, 4-point
 * and 8-point offset groups of three.
 */
namespace Aspose.Diagram {
    public enum ReflectionEffectType {
        None,
        Custom,
        TightReflectionTouching,
        HalfReflectionTouching,
        FullReflectionTouching,
        TightReflection4PtOffset,
        HalfReflection4PtOffset,
        FullReflection4PtOffset,
        TightReflection8PtOffset,
        HalfReflection8PtOffset,
        FullReflection8PtOffset,
    }
}

/*
 * Color matrix presets with explicit values 200 to 206, so 0 names none.
 */
namespace Aspose.Diagram {
    public enum PresetColorMatricsValue {
        Color1 = 200,
        Color2 = 201,
        Color3 = 202,
        Color4 = 203,
        Color5 = 204,
        Color6 = 205,
        Color7 = 206,
    }
}

/*
 * Style matrix presets 1 to 6; 0, the default, names no member.
 */
namespace Aspose.Diagram {
    public enum PresetStyleMatricsValue {
        Style1 = 1,
        Style2 = 2,
        Style3 = 3,
        Style4 = 4,
        Style5 = 5,
        Style6 = 6,
    }
}

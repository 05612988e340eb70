/*
 * Resize modes 0 to 2, UseGroupSetting first, plus Undefined.
 */
namespace Aspose.Diagram {
    public enum ResizeModeValue {
        UseGroupSetting,
        RepositionOnly,
        ScaleWithGroup,
        Undefined = int.MinValue,
    }
}

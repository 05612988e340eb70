/*
 * Visibility choices Visible 0 and Hidden 1, plus Undefined at int.MinValue.
 */
namespace Aspose.Diagram {
    public enum UIVisibilityValue {
        Visible,
        Hidden,
        Undefined = int.MinValue,
    }
}

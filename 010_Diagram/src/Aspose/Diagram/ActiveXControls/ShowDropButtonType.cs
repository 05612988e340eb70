/*
 * Drop button display choices: Never 0, Focus 1, Always 2.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ShowDropButtonType {
        Never,
        Focus,
        Always,
    }
}

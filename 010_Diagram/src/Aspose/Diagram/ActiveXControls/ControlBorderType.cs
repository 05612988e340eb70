/*
 * Two border choices; None is 0, so it is also the default.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlBorderType {
        None,
        Single,
    }
}

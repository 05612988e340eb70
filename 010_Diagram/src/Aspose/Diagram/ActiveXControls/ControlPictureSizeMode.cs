/*
 * Picture size modes: Clip 0, Stretch 1, and Zoom set to 3, leaving 2 unnamed.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlPictureSizeMode {
        Clip,
        Stretch,
        Zoom = 3,
    }
}

/*
 * Scroll orientation with Vertical 0, Horizontal 1 and Auto 3, declared out of numeric order.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlScrollOrientation {
        Auto = 3,
        Vertical = 0,
        Horizontal = 1,
    }
}

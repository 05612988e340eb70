/*
 * Scroll bar choices, None through BarsBoth, numbered 0 to 3.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlScrollBarType {
        None,
        Horizontal,
        BarsVertical,
        BarsBoth,
    }
}

/*
 * Caption alignment with Left fixed at 0 and Right at 1.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlCaptionAlignmentType {
        Left = 0,
        Right = 1,
    }
}

/*
 * Control kinds numbered 0 to 11 in declaration order, with Unknown last at 11.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlType {
        CommandButton,
        ComboBox,
        CheckBox,
        ListBox,
        TextBox,
        SpinButton,
        RadioButton,
        Label,
        Image,
        ToggleButton,
        ScrollBar,
        Unknown,
    }
}

/*
 * Three check states, with UnChecked at 0 and so the default value.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum CheckValueType {
        UnChecked,
        Checked,
        Mixed,
    }
}

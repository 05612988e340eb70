/*
 * Three match-entry modes, numbered 0 to 2 with FirstLetter as the default.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlMatchEntryType {
        FirstLetter,
        Complete,
        None,
    }
}

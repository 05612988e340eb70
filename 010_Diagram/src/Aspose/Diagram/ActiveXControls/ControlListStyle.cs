/*
 * Two list styles, Plain at 0 as the default and Option at 1.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlListStyle {
        Plain,
        Option,
    }
}

/*
 * Mouse pointer kinds whose numbers skip 4 and 5 after IBeam, then jump to 99 for Custom.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlMousePointerType {
        Default,
        Arrow,
        Cross,
        IBeam,
        SizeNESW = 6,
        SizeNS,
        SizeNWSE,
        SizeWE,
        UpArrow,
        HourGlass,
        NoDrop,
        AppStarting,
        Help,
        SizeAll,
        Custom = 99,
    }
}

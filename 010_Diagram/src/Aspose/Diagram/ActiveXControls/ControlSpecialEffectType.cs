/*
 * Special effects numbered 0 to 3, then Bump jumps to 6.
 */
namespace Aspose.Diagram.ActiveXControls {
    public enum ControlSpecialEffectType {
        Flat,
        Raised,
        Sunken,
        Etched,
        Bump = 6,
    }
}

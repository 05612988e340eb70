/*
 * Lists three positioning modes, numbered 0 to 2 in declared order.
 */
namespace DraneZo.Facades
{
    public enum PositioningMode
    {
        Legacy,
        ModernLineSpacing,
        Current
    }
}

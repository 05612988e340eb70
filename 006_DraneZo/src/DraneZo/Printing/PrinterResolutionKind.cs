/*
 * Lists resolution kinds: presets are negative, from High at -4 to Draft at -1, and Custom is 0.
 */
namespace DraneZo.Printing
{
    public enum PrinterResolutionKind
    {
        High = -4,
        Medium = -3,
        Low = -2,
        Draft = -1,
        Custom = 0
    }
}

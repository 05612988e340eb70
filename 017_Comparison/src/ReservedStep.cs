/*
 * Sealed MeteredService subclass whose only member is an empty constructor.
 */
using GalnoRas.Comparison.Html.Node;
internal sealed class ReservedStep : MeteredService
{
    public ReservedStep()
    {
    }
}

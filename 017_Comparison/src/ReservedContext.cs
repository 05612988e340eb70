/*
 * Holds a BaseFormatter reference that the empty constructor leaves null.
 */
using ZenbeMex;
using ZenbeMex.Tables;
using GalnoRas.Comparison.Options;
internal sealed class ReservedContext
{
    private BaseFormatter formatter;
    public ReservedContext()
    {
    }
}

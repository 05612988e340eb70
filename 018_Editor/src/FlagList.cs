/*
 * A List of PendingRecord entries that adds no members of its own.
 */
using GalnoRas.Editor;

internal sealed class FlagList : System.Collections.Generic.List<PendingRecord>
{
    public FlagList()
    {
    }
}

/*
 * A CompareOptions2 variant whose ResultToString returns one fixed table string.
 */
using System.Linq;

sealed class NamedValue : CompareOptions2
{
    public override string ResultToString ()
    {
        return StringTable5.Lookup ( -843744298 );
    }
}

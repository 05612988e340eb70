/*
 * Layers one style declaration over another. For a fixed set of value kinds, the secondary
 * declaration answers when it holds an entry, and every other lookup goes to the primary. The set
 * is the union of two hard-coded kind lists, converted to ints through fmop.cvjz, de-duplicated,
 * sorted and cached in a static array that all instances share, so membership is a binary search.
 */
using System;
using System.Linq;
using System.Threading;

internal sealed class CompositeFontMap : CssStyleDeclaration
{
    /// <summary>
    /// The base receives a.fmop, and EnsureKinds runs before the declarations are stored. Because
    /// the cache is static, only the first instance to reach this point builds it.
    /// </summary>
    public CompositeFontMap(CssStyleDeclaration a, CssStyleDeclaration b) : base(a.fmop)
    {
        this.EnsureKinds();
        this.primary = a;
        this.secondary = b;
    }

    private static readonly object syncRoot = new object();

    /// <summary>
    /// Both tests must pass to read from secondary. A listed kind whose entry is missing from
    /// secondary still reads from primary, and so does any unlisted kind, even if secondary has it.
    /// </summary>
    public override CssValue GetValue(int di)
    {
        int[] array = sortedKinds;
        int num = di;
        bool flag = Array.BinarySearch<int>(array, num) >= 0 && secondary.FindEntry(di) != null;
        CssValue result;
        if (flag)
        {
            result = secondary.GetValue(di);
        }
        else
        {
            result = primary.GetValue(di);
        }
        return result;
    }

    /// <summary>
    /// Entry lookup goes only to secondary and has no fallback to primary, unlike GetValue.
    /// </summary>
    internal override CssEntry __n86198fc1d66848dd96dfec1c(int fontID)
    {
        return secondary.FindEntry(fontID);
    }

    private static ValueKind[] GetPrimaryKinds()
    {
        return new ValueKind[]
        {
            (ValueKind)117,
            (ValueKind)120,
            (ValueKind)123,
            (ValueKind)131,
            (ValueKind)126,
            (ValueKind)127,
            (ValueKind)128,
            (ValueKind)129,
            (ValueKind)130,
            (ValueKind)122,
            (ValueKind)162,
            (ValueKind)114,
            (ValueKind)295,
            (ValueKind)171,
            (ValueKind)172,
            (ValueKind)173,
            (ValueKind)174,
            (ValueKind)211,
            (ValueKind)212,
            (ValueKind)213,
            (ValueKind)214,
            (ValueKind)36,
            (ValueKind)37,
            (ValueKind)38,
            (ValueKind)39,
            (ValueKind)40,
            (ValueKind)51,
            (ValueKind)52,
            (ValueKind)53,
            (ValueKind)56,
            (ValueKind)57,
            (ValueKind)58,
            (ValueKind)62,
            (ValueKind)63,
            (ValueKind)64,
            (ValueKind)65,
            (ValueKind)66,
            (ValueKind)59,
            (ValueKind)41,
            (ValueKind)45,
            (ValueKind)46,
            (ValueKind)47,
            (ValueKind)48,
            (ValueKind)49,
            (ValueKind)23,
            (ValueKind)76,
            (ValueKind)22,
            (ValueKind)26,
            (ValueKind)20,
            (ValueKind)25
        };
    }

    /// <summary>
    /// Many of these kinds repeat the primary list. Distinct in EnsureKinds drops the repeats, and
    /// order here is irrelevant because the merged array is sorted.
    /// </summary>
    private static ValueKind[] GetSecondaryKinds()
    {
        return new ValueKind[]
        {
            (ValueKind)117,
            (ValueKind)120,
            (ValueKind)123,
            (ValueKind)131,
            (ValueKind)126,
            (ValueKind)127,
            (ValueKind)128,
            (ValueKind)129,
            (ValueKind)130,
            (ValueKind)122,
            (ValueKind)264,
            (ValueKind)268,
            (ValueKind)265,
            (ValueKind)280,
            (ValueKind)160,
            (ValueKind)310,
            (ValueKind)132,
            (ValueKind)162,
            (ValueKind)295,
            (ValueKind)211,
            (ValueKind)212,
            (ValueKind)213,
            (ValueKind)214,
            (ValueKind)76
        };
    }

    private void EnsureKinds()
    {
        bool flag = sortedKinds == null;
        if (flag)
        {
            lock (syncRoot)
            {
                if (sortedKinds == null)
                {
                    // The null test outside the lock skips locking once the array exists, and the
                    // test inside stops two racing threads from both building it. Sorting is
                    // required by Array.BinarySearch in GetValue.
                    Interlocked.Exchange(ref sortedKinds, GetPrimaryKinds().Concat(GetSecondaryKinds()).Distinct().Select(new Func<ValueKind, int>(fmop.cvjz)).OrderBy(kind => kind).ToArray());
                }
            }
        }
    }

    private CssStyleDeclaration primary;

    private CssStyleDeclaration secondary;

    private static int[] sortedKinds;
}

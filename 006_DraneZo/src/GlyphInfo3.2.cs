/*
 * Maps integer codes to values through a table of inclusive ranges held in parallel arrays, where
 * index i of rangeStarts, rangeEnds, rangeKinds and rangeValues describes one range. Lookup scans
 * the ranges in order, and the first covering range that yields a result wins. Clone copies the
 * arrays so the ranges of the copy can be edited apart from the original.
 */
using System;

[Serializable]
internal sealed class GlyphInfo3
{
    internal int[] rangeStarts;

    internal int[] rangeEnds;

    internal int[] rangeKinds;

    internal int[] rangeExtras;

    internal object[] rangeValues;

    internal ArrayNode arrayNode;

    /// <summary>
    /// Kind 1 returns the stored value for every code in the range. Otherwise an int value is a
    /// base offset: start 65, end 90 and value 100 give 102 for code 67. A ValueList3 is indexed by
    /// the distance of the code from start and gives null past its size. Any other value falls
    /// through to later ranges.
    /// </summary>
    internal object Lookup(int code, int secondary)
    {
        for (int index = 0; index < rangeStarts.Length; index++)
        {
            if (code >= rangeStarts[index] && code <= rangeEnds[index])
            {
                if (rangeKinds[index] == 1)
                {
                    return rangeValues[index];
                }

                if (rangeValues[index] is int)
                {
                    return (int)rangeValues[index] + (code - rangeStarts[index]);
                }

                var list = rangeValues[index] as ValueList3;

                if (list != null)
                {
                    if (code - rangeStarts[index] >= list.Size())
                    {
                        return null;
                    }

                    return list.GetString(code - rangeStarts[index]);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Range values are copied by reference, so shared objects such as ValueList3 instances stay
    /// shared. Null or empty arrays stay null in the copy, rangeEnds is copied only together with a
    /// non-empty rangeStarts, and rangeExtras and arrayNode are left unset.
    /// </summary>
    public GlyphInfo3 Clone()
    {
        var copy = new GlyphInfo3();

        if (rangeStarts != null && rangeStarts.Length != 0)
        {
            copy.rangeStarts = new int[rangeStarts.Length];

            for (int i = 0; i < rangeStarts.Length; i++)
            {
                copy.rangeStarts[i] = rangeStarts[i];
            }

            copy.rangeEnds = new int[rangeEnds.Length];

            for (int i = 0; i < rangeEnds.Length; i++)
            {
                copy.rangeEnds[i] = rangeEnds[i];
            }
        }

        if (rangeKinds != null && rangeKinds.Length != 0)
        {
            copy.rangeKinds = new int[rangeKinds.Length];

            for (int i = 0; i < rangeKinds.Length; i++)
            {
                copy.rangeKinds[i] = rangeKinds[i];
            }
        }

        if (rangeValues != null && rangeValues.Length != 0)
        {
            copy.rangeValues = new object[rangeValues.Length];

            for (int i = 0; i < rangeValues.Length; i++)
            {
                copy.rangeValues[i] = rangeValues[i];
            }
        }

        return copy;
    }
}

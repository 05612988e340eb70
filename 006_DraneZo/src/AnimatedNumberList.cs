/*
 * Keeps a tracked list of animated integers in step with an incoming list. Existing items are
 * updated in place, then items are appended or removed from the tail so both lists end with the
 * same length. New nodes are built by CreateNode from a base value and an optional direct
 * accessor.
 */
using System;
using System.Collections.Generic;

internal class AnimatedNumberList : NodeTransformerBase<AnimatedInteger, long>
{
    protected override AnimatedInteger CreateNode(long baseVal, Func<long, long>? directAccessor) => new(baseVal, directAccessor);

    protected override void __n5fedb73cb170a0acb1d745e0(IEnumerable<AnimatedInteger> value)
    {
        var baseVal = (TrackedList<AnimatedInteger>)GetTypedValue();
        var animVal = (TrackedList<AnimatedInteger>)value;

        // Three cases by length: equal, incoming longer, or incoming shorter. Each copies base
        // values over the shared prefix first.
        if (baseVal.Length == animVal.Length)
        {
            for (ulong i = 0; i < baseVal.Length; i++)
            {
                baseVal[i].BaseVal = animVal[i].BaseVal;
            }
        } else if (baseVal.Length < animVal.Length)
        {
            for (ulong i = 0; i < baseVal.Length; i++)
            {
                baseVal[i].BaseVal = animVal[i].BaseVal;
            }

            for (ulong i = baseVal.Length; i < animVal.Length; i++)
            {
                baseVal.AppendItem(animVal[i]);
            }
        } else
        {
            for (ulong i = 0; i < animVal.Length; i++)
            {
                baseVal[i].BaseVal = animVal[i].BaseVal;
            }

            // Trims from the tail. For lengths 5 and 3, index 4 and then index 3 are removed.
            while (baseVal.Length != animVal.Length)
            {
                baseVal.RemoveItem(baseVal.Length - 1);
            }
        }
    }
}

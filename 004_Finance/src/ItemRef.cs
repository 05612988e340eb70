/*
 * Pairs an AdjustmentType target with an int index; the empty constructor leaves both default.
 */
using System;

internal sealed class ItemRef
{
    internal AdjustmentType Target;
    internal int Index;

    internal ItemRef(AdjustmentType target, int index)
    {
        Target = target;
        Index = index;
    }

    internal ItemRef()
    {
    }
}

/*
 * A call node whose CreateChild merges a new ChainScope over head and tail into itself and returns
 * itself.
 */
using System.Collections.Generic;
sealed class ChainBuilder : CallNodeBase
{
    internal override CallNodeBase CreateChild(List<string> a = null)
    {
        this.MergeInto((ResourceScope4)new ChainScope(head, tail, null, null));
        return (this);
    }
}

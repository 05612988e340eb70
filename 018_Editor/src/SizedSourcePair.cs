/*
 * Pairs a style parent with a selector node. Construction requires the parent's nesting level to
 * equal the parent level the selector reports, and throws ArgumentException otherwise.
 */
using System;

internal sealed class SizedSourcePair : SizedPairBase
{
    readonly DualSourceStyle parent;
    readonly StyleNode selector;

    internal SizedSourcePair(DualSourceStyle parent, StyleNode selector)
    {
        if (parent.GetNestingLevel() != selector.GetParentNestingLevel())
        {
            throw new ArgumentException("Something wrong with tree structure. Parent's level is not equal to child's level - 1.");
        }
        this.parent = parent;
        this.selector = selector;
    }
}

/*
 * Carries the group and lookup maps that pruneNodes gives walker.IsForeign when filtering a
 * group's elements.
 */
using System;
using System.Collections.Generic;

internal sealed partial class GraphParser
{
    private sealed partial class SubtreeWalker
    {
        public ShapeNode node;
        public Dictionary<String, ShapeNode> parents;
        public Dictionary<String, bool> visited;

        public SubtreeWalker()
        {
        }
    }
}

/*
 * Holds the lookups arrangeNodes builds: visited group labels and each label's enclosing group.
 */
using System;
using System.Collections.Generic;

internal sealed partial class GraphParser
{
    private sealed partial class ParseState
    {
        public Dictionary<String, bool> visited;
        public Dictionary<String, ShapeNode> parents;

        public ParseState()
        {
        }
    }
}

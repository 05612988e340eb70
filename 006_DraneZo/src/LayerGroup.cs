/*
 * LayerNode is a container node that records a start index, an end index and its owning
 * LayerGroup, and it can produce a filtered copy of itself.
 */
using System.Collections.Generic;

internal abstract partial class LayerGroup
{
    internal sealed partial class LayerNode : ContainerNode2
    {
        public LayerNode(int start, int end, LayerGroup group)
        {
            startIndex = start;
            endIndex = end;
            owner = group;
        }

        public int Start()
        {
            return startIndex;
        }

        public int End()
        {
            return endIndex;
        }

        public override NodeList MarkOptional()
        {
            return MarkOptional((NodeFilter)null);
        }

        public LayerNode CloneWithChildren(NodeFilter filter)
        {
            // No child list means no clone: null is returned, not an empty node.
            var children = MarkOptional(filter);
            if (children != null)
            {
                var clone = new LayerNode(startIndex, endIndex, owner);
                clone.AddRange(children);
                // Depth is copied here because the constructor sets only the indices and the
                // owner.
                clone.depth = depth;
                return clone;
            }

            return null;
        }
    }
}

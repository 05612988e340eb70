/*
 * Creates TextNode instances, throwing ArgumentException for a negative index before the index is
 * cast to uint.
 */
using System;
using System.Collections.Generic;

internal sealed class NodeFactory2
{
    public TextNode CreateNode(float x, float y, int index, int level)
    {
        if (index < 0)
        {
            throw new ArgumentException();
        }

        // The short form passes no children and reuses the index as the position.
        return CreateNode(x, y, index, level, null, index);
    }

    public TextNode CreateNode(float x, float y, int index, int level, List<TextNode> children, int position)
    {
        if (index < 0)
        {
            throw new ArgumentException();
        }

        return new TextNode(x, y, (uint)index, level, children, position);
    }
}

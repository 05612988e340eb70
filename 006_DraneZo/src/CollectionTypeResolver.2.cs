/*
 * Replaces a requested object type: SequenceNode2 nodes get List<object>, PathItem nodes
 * Dictionary<object, object>, returning true; any other case leaves type untouched and returns
 * false.
 */
using System;
using System.Collections.Generic;

internal sealed class CollectionTypeResolver : ITypeResolver
{
    bool ITypeResolver.__ncaf49d441d68a3cf15833184(FontEntry2 node, ref Type type)
    {
        if (type == typeof(object))
        {
            if (node is SequenceNode2)
            {
                type = typeof(List<object>);
                return true;
            }
            if (node is PathItem)
            {
                type = typeof(Dictionary<object, object>);
                return true;
            }
        }
        return false;
    }
}

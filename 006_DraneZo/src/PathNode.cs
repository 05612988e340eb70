using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Node of a path tree; a node with a content stream is a leaf.
/// </summary>
internal sealed class PathNode : ScopeNode
{
    private Stream contentStream;

    public PathNode(string name, PathNode parent)
    {
        SetName(name);
        SetParent(parent);
    }

    internal Stream GetContentStream()
    {
        return contentStream;
    }

    internal void SetContentStream(Stream value)
    {
        contentStream = value;
    }

    /// <summary>
    /// Adds, depth first, nodes holding a stream; a node with a stream is added without descending
    /// into its own children.
    /// </summary>
    public void CollectLeaves(List<PathNode> leaves)
    {
        foreach (ScopeNode item in GetChildren())
        {
            var node = item as PathNode;
            if (node == null)
            {
                continue;
            }

            if (node.contentStream != null)
            {
                leaves.Add(node);
                continue;
            }

            if (node.GetChildren().Count > 0)
            {
                node.CollectLeaves(leaves);
            }
        }
    }

    /// <summary>
    /// Walks the separated parts from this node, creating missing nodes. Returns null for a path
    /// with no parts, or when the walk goes above the root.
    /// </summary>
    public PathNode GetOrAddPath(string path)
    {
        var array = path.Split(new char[2]
            {
                '\\',
                '/'
            },
            StringSplitOptions.RemoveEmptyEntries);

        if (array.Length == 0)
        {
            return null;
        }

        ScopeNode current = this;
        for (var i = 0; i < array.Length; i++)
        {
            if (current == null)
            {
                break;
            }

            var part = array[i];
            // This part moves up one level instead of naming a child.
            if (part == StringDecoder2.GetString(1580709539))
            {
                current = current.GetParent();
                continue;
            }

            // This part stays on the current node.
            if (part == StringDecoder2.GetString(1580704052))
            {
                continue;
            }

            var child = current.FindChild(array[i]);
            if (child == null)
            {
                child = new PathNode(array[i], (PathNode)current);
                current.GetChildren().Add(child);
            }

            current = child;
        }

        return (PathNode)current;
    }
}

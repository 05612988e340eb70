/*
 * A named tree whose leaf nodes carry streams. GetOrCreateNode resolves a relative path, creating
 * any missing nodes, and CollectLeaves gathers the descendants that hold a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ResourceNode : TreeNode2 {
    private Stream stream;

    public ResourceNode(String s, ResourceNode l) {
        this.SetName(s);
        this.SetParent(l);
    }

    public Stream GetStream() {
        return stream;
    }

    public void SetStream(Stream s) {
        stream = s;
    }

    /// <summary>
    /// Depth-first in child order. A child with a stream is added without descending into it, and a
    /// child with neither a stream nor children is skipped.
    /// </summary>
    public void CollectLeaves(List<ResourceNode> leaves) {
        foreach (var o in this.GetChildren()) {
            if (o is ResourceNode l) {
                if (l.stream != null) {
                    leaves.Add(l);
                } else if (l.GetChildren().Count > 0) {
                    l.CollectLeaves(leaves);
                }
            }
        }
    }

    public ResourceNode GetOrCreateNode(String a) {
        // RemoveEmptyEntries makes "a//b" resolve like "a/b". An empty path, or one made only of
        // separators, returns null.
        var parts = a.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) {
            return null;
        }

        TreeNode2 l = this;
        for (var i = 0; i < parts.Length; i++) {
            // Moving above the root with ".." makes the current node null, so a path such as
            // "../x" from the root ends here and returns null.
            if (l == null) {
                break;
            }

            if (parts[i] == "..") {
                l = l.GetParent();
                continue;
            }

            if (parts[i] == ".") {
                continue;
            }

            var child = l.FindChild(parts[i]);
            if (child == null) {
                // The constructor sets the parent, and adding the node to the children list links
                // it in the other direction.
                child = new ResourceNode(parts[i], (ResourceNode)l);
                l.GetChildren().Add(child);
            }

            l = child;
        }

        return (ResourceNode)l;
    }
}

using System.Collections.Generic;

using System.IO;

/// <summary>
/// Tree of named streams keyed by path segments; only nodes without children are treated as files
/// that carry a stream.
/// </summary>
internal class StreamTreeNode
{
    private string entryFileName;
    private Stream entryStream;
    
    private OrderedDictionary<string, StreamTreeNode> children = new OrderedDictionary<string, StreamTreeNode>();

    internal StreamTreeNode()
    {
    }

    internal StreamTreeNode(string fileName, Stream stream)
    {
        this.entryFileName = fileName;
        this.entryStream = stream;
    }

    internal static char PathSeparator = '/';

    /// <summary>
    ///     Adds the file stream to the specified path.
    /// </summary>
    /// <param name="path">The path to add the file to.</param>
    /// <param name="stream">The stream of the file to add.</param>
    internal virtual void AddEntry(string path, Stream stream, string fullFileName)
    {
        // The path is split at the first separator only, so "a/b/c" creates or reuses node "a" and
        // passes "b/c" down.
        var idx = path.IndexOf(StreamTreeNode.PathSeparator);

        if (idx < 0)
        {
            // OrderedDictionary.Add throws on a duplicate key, so adding the same leaf path twice
            // fails instead of replacing the stream.
            children.Add(path, new StreamTreeNode(fullFileName, stream));
        }
        else
        {
            var key = path.Substring(0, idx);
            StreamTreeNode treeNode;
            // An intermediate folder node is created on first use and shared by every later path
            // below it.
            if (!children.TryGetValue(key, out treeNode))
            {
                treeNode = new StreamTreeNode();
                children.Add(key, treeNode);
            }

            treeNode.AddEntry(path.Substring(idx + 1), stream, fullFileName);
        }
    }

    /// <summary>
    ///     Searches this tree for a stream at the specified path.
    /// </summary>
    /// <param name="path">The path to look for the stream in.</param>
    /// <returns>The found stream, or null</returns>
    internal Stream FindStream(string path, bool searchInSubfolders)
    {
        // A leading prefix segment may be stripped first, so callers can pass paths with or
        // without it.
        path = TrimmedPath(path);

        Stream stream;
        int idx = path.IndexOf(StreamTreeNode.PathSeparator);
        if (idx >= 0)
        {
            string key = path.Substring(0, idx);
            var found = GetTreeNode(key);
            if (found == null)
                stream = null;
            else
                stream = found.FindStream(path.Substring(idx + 1), searchInSubfolders);
        }
        else
        {
            var node = GetTreeNode(path);
            // A name that matches a folder node does not return a stream here; it falls through to
            // the subfolder search when that is allowed.
            if (node != null && node.children.Count == 0)
                stream = node.entryStream;
            else if (!searchInSubfolders)
                stream = null;
            else
            {
                stream = null;
                // The search visits children in insertion order and returns the first match, so
                // when names repeat, the entry added earliest wins.
                foreach (string key in children.GetKeys())
                {
                    var treeNode = children[key];
                    var found = treeNode.FindStream(path, true);
                    if (found != null)
                    {
                        stream = found;
                        break;
                    }
                }
            }
        }

        return stream;
    }

    private string TrimmedPath(string path)
    {
        // Only the first segment is dropped, and only when the path starts with that prefix;
        // otherwise the path is returned as is.
        var ret = path.StartsWith(StringDecoder2.GetString(1580257129))
            ? path.Substring(path.IndexOf(StreamTreeNode.PathSeparator) + 1)
            : path;

        return ret;
    }

    private StreamTreeNode GetTreeNode(string key)
    {
        children.TryGetValue(key, out var treeNode);
        return treeNode;
    }

    /// <summary>
    /// Returns the files' names of the selected extensions.
    /// </summary>
    protected List<string> FindNamesEndingWith(StreamTreeNode treeNode, string extension)
    {
        var ret = new List<string>();
        foreach (var child in treeNode.children)
        {
            // Folders whose names end with the extension are not returned, because only leaves are
            // added, though their contents are still searched.
            var isTruleSatisfied = child.Key.EndsWith(extension);
            //Check if the node is a leaf of tree

            if (isTruleSatisfied && child.Value.children.Count == 0)
            {
                ret.Add(child.Value.entryFileName);
            }
            // Recursion goes into every folder whatever its name, so matching leaves at any depth
            // are collected.
            var recursion = child.Value.children.Count > 0;

            if (recursion)
            {
                ret.AddRange(FindNamesEndingWith(child.Value, @extension));
            }
        }

        return ret;
    }


    /// <summary>
    ///     Returns a tree node that is a subtree by given path.
    /// </summary>
    /// <param name="path">The path to look for the stream in.</param>
    /// <returns>
    ///     Returns null if no node is found or when the found node doesn't have
    ///     children; otherwise, returns a node that is a subtree. 
    /// </returns>
    protected StreamTreeNode GetNonEmptyNode(string path)
    {
        path = TrimmedPath(path);

        StreamTreeNode ret;

        var indexOf = path.IndexOf(StreamTreeNode.PathSeparator);
        if (indexOf >= 0)
        {
            var key = path.Substring(0, indexOf);
            var treeNode = GetTreeNode(key);
            if (treeNode == null)
                ret = null;
            else
                ret = treeNode.GetNonEmptyNode(path.Substring(indexOf + 1));
        }
        else
        {
            var treeNode = GetTreeNode(path);
            // Leaves are excluded on purpose: this returns folders only, matching the documented
            // null for nodes without children.
            if (treeNode != null && treeNode.children.Count > 0)
            {
                ret = treeNode;
            }
            else
            {
                ret = null;
            }
        }

        return ret;
    }
}

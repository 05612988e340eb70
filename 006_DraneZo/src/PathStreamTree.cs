/*
 * Builds a tree of streams keyed by path segments split on Separator. AddEntry walks or creates
 * the inner nodes and stores each stream with its name at a leaf. OpenStream and FindNode walk the
 * same segments after StripPrefix; OpenStream returns a leaf's stream and FindNode returns an
 * inner node. CollectLeafNames gathers leaf names depth-first. OrderedDictionary2 keeps children
 * in insertion order, which decides which leaf a nested search finds first.
 */
using System.Collections.Generic;
using System.IO;

internal class PathStreamTree
{
    private string name;

    private Stream stream;

    private OrderedDictionary2<string, PathStreamTree> children = new OrderedDictionary2<string, PathStreamTree>();

    internal PathStreamTree()
    {
        // Default constructor.
    }

    internal PathStreamTree(string name, Stream stream)
    {
        this.name = name;
        this.stream = stream;
    }

    /// <summary>
    /// Static and writable, so any change affects path splitting in every tree at once.
    /// </summary>
    internal static char Separator = '/';

    internal virtual void AddEntry(string path, Stream entryStream, string entryName)
    {
        int index = path.IndexOf(Separator);
        if (index < 0)
        {
            // For example, AddEntry("a/b", s, n) creates or reuses node a and then stores leaf b
            // holding s and n.
            children.Add(path, new PathStreamTree(entryName, entryStream));
            return;
        }

        string head = path.Substring(0, index);
        PathStreamTree child;
        if (!children.TryGetValue(head, out child))
        {
            child = new PathStreamTree();
            children.Add(head, child);
        }

        // Recurses on the rest of the path, so each call strips exactly one segment.
        child.AddEntry(path.Substring(index + 1), entryStream, entryName);
    }

    internal Stream OpenStream(string path, bool searchNested)
    {
        path = StripPrefix(path);
        PathStreamTree child;
        int index = path.IndexOf(Separator);
        Stream found;
        if (index >= 0)
        {
            string head = path.Substring(0, index);
            child = GetChild(head);

            if (child == null)
            {
                return null;
            }

            return child.OpenStream(path.Substring(index + 1), searchNested);
        }

        child = GetChild(path);
        // A node with children counts as a directory, so it never yields a stream here even if one
        // was set.
        if (child != null && child.children.Count == 0)
        {
            return child.stream;
        }

        if (!searchNested)
        {
            return null;
        }

        // With searchNested, an unmatched single segment is searched for in each child in
        // insertion order, and the first leaf of that name at any depth wins.
        foreach (string key in children.OrderedKeys())
        {
            found = children[key].OpenStream(path, true);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    private string StripPrefix(string path)
    {
        // Only paths starting with the table prefix are cut, up to and including the first
        // Separator; if there is no Separator, IndexOf gives -1, Substring(0) keeps the whole
        // path.
        if (!path.StartsWith(StringTable5.Lookup(-845061900)))
        {
            return path;
        }

        return path.Substring(path.IndexOf(Separator) + 1);
    }

    private PathStreamTree GetChild(string key)
    {
        PathStreamTree child;
        children.TryGetValue(key, out child);
        return child;
    }

    protected List<string> CollectLeafNames(PathStreamTree node, string suffix)
    {
        List<string> names = new List<string>();
        foreach (KeyValuePair<string, PathStreamTree> entry in node.children)
        {
            // A leaf is listed when its key ends with suffix, while inner nodes are descended into
            // whatever their key.
            if (entry.Key.EndsWith(suffix))
            {
                if (entry.Value.children.Count == 0)
                {
                    names.Add(entry.Value.name);
                }
            }

            if (entry.Value.children.Count > 0)
            {
                names.AddRange(CollectLeafNames(entry.Value, suffix));
            }
        }

        return names;
    }

    protected PathStreamTree FindNode(string path)
    {
        path = StripPrefix(path);
        int index = path.IndexOf(Separator);
        string head;
        PathStreamTree child;
        if (index >= 0)
        {
            head = path.Substring(0, index);
            child = GetChild(head);
            if (child == null)
            {
                return null;
            }

            return child.FindNode(path.Substring(index + 1));
        }

        child = GetChild(path);
        // Only inner nodes are returned here; a leaf with that name gives null.
        if (child != null && child.children.Count > 0)
        {
            return child;
        }

        return null;
    }
}

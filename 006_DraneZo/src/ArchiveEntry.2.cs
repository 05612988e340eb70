/*
 * Keeps a tree of archive entries in which an entry that holds a content stream counts as a file
 * and any other entry counts as a container. CollectFiles walks the tree depth first to gather the
 * files. ResolvePath follows a path split on slashes or backslashes and creates any missing
 * entries along the way, so both methods share and change the same child lists returned by ajgb().
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ArchiveEntry : FileSystemNode
{
    /// <summary>
    /// A null value marks the entry as a container; CollectFiles relies on that test to decide
    /// between collecting an entry and descending into it.
    /// </summary>
    System.IO.Stream content;

    public ArchiveEntry(string name, ArchiveEntry parent)
    {
        this.ajga(name);
        this.ajgd(parent);
    }

    public Stream GetContent()
    {
        return this.content;
    }

    public void SetContent(Stream stream)
    {
        this.content = stream;
    }

    /// <summary>
    /// The caller's list is appended to and never cleared. An entry with content is added without
    /// its own children being visited, and child nodes that are not ArchiveEntry are skipped.
    /// </summary>
    public void CollectFiles(List<ArchiveEntry> files)
    {
        foreach (FileSystemNode node in this.ajgb())
        {
            ArchiveEntry entry = node as ArchiveEntry;
            if (entry == null)
            {
                continue;
            }

            if (entry.content != null)
            {
                files.Add(entry);
            }
            else if (entry.ajgb().Count > 0)
            {
                entry.CollectFiles(files);
            }
        }
    }

    /// <summary>
    /// A path with no segments, such as "" or "//", returns null. Example: "a/./b" stays put on
    /// ".", finds or creates "a", then finds or creates "b" under it. A lookup can therefore add
    /// nodes to the tree.
    /// </summary>
    public ArchiveEntry ResolvePath(string path)
    {
        string[] parts = path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);

        if (parts.Length == 0)
        {
            return null;
        }

        FileSystemNode current = this;

        for (int i = 0; i < parts.Length; i++)
        {
            // If ".." has led to a null node, the remaining segments are ignored and null is
            // returned.
            if (current == null)
            {
                break;
            }

            switch (parts[i])
            {
                case ".":
                    break;
                case "..":
                    current = current.ajgc();
                    break;
                default:
                    FileSystemNode child = current.ajge(parts[i]);

                    if (child == null)
                    {
                        // The cast throws InvalidCastException if the current node is a
                        // FileSystemNode that is not an ArchiveEntry.
                        child = new ArchiveEntry(parts[i], (ArchiveEntry)current);
                        current.ajgb().Add(child);
                    }

                    current = child;
                    break;
            }
        }

        return (ArchiveEntry)current;
    }
}

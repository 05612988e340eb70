/*
 * A path tree that exposes only the entries under one root folder, re-keyed relative to it, and
 * lists leaf names below a folder of that view.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RelativeFolderArchive : PathStreamTree
{
    private string rootFolder;

    internal RelativeFolderArchive(string folder)
    {
        // Null becomes empty. Slashes of either kind are trimmed from both ends, and backslashes
        // are turned into '/'.
        rootFolder = ((folder == null) ? string.Empty : folder.Trim(new char[]
        {
                '\\',
                '/'
        }).Replace('\\', '/'));
    }

    internal override void AddEntry(string name, Stream content, string fullName)
    {
        if (rootFolder == string.Empty)
        {
            base.AddEntry(name, content, fullName);
            return;
        }
        // Example: with root "docs", the name "docs" + Separator + "a.txt" is kept as "a.txt". The
        // root entry itself leaves an empty remainder and is skipped, and the relative path
        // replaces fullName.
        if (!name.StartsWith(rootFolder + Separator))
        {
            return;
        }
        string text = name.Substring(rootFolder.Length + 1).TrimEnd(new char[]
        {
                Separator
        });
        if (text == string.Empty)
        {
            return;
        }
        base.AddEntry(text, content, text);
    }

    internal List<string> ListEntries(string filter, string folder)
    {
        folder = ((folder == null) ? string.Empty : folder.Trim(new char[]
        {
                ' ',
                '\\',
                Separator
        }).Replace('\\', Separator));
        // A null, blank or empty folder lists from this tree's root, and an unknown folder gives
        // an empty list.
        PathStreamTree node = string.IsNullOrEmpty(folder) ? this : FindNode(folder);
        if (node == null)
        {
            return new List<string>();
        }
        return CollectLeafNames(node, filter);
    }
}

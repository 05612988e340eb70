/*
 * Keeps DirectoryEntry nodes in an indexed list and searches them by name as a binary tree rooted
 * at node 0's ehdw link. It also serializes them into a MemoryStream padded to a multiple of 512
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

sealed class NodeList2
{
    readonly List<DirectoryEntry> nodes = new List<DirectoryEntry>();

    public NodeList2()
    {
    }

    internal DirectoryEntry this[uint index]
    {
        get => nodes[(int)index];
        set => nodes[(int)index] = value;
    }

    internal int GetNodeCount()
    {
        return nodes.Count;
    }

    internal void AddNode(DirectoryEntry a)
    {
        nodes.Add(a);
    }

    internal DirectoryEntry FindNode(string name)
    {
        // Needs at least one node, since this[0] throws on an empty list; a missing root link
        // passes null into the search.
        var a = GetLinkedNode(this[0], this[0].ehdw);
        return FindNodeRecursive(a, name);
    }

    /// <summary>
    /// Searches depth-first: it checks this node, then the ehdu subtree, then the ehdv subtree, and
    /// returns the first match.
    /// </summary>
    private DirectoryEntry FindNodeRecursive(DirectoryEntry a, string name)
    {
        if (a.ehdr == name)
        {
            return a;
        }

        DirectoryEntry b = GetLinkedNode(a, a.ehdu);
        if (b != null)
        {
            DirectoryEntry c = FindNodeRecursive(b, name);
            if (c != null)
                return c;
        }

        DirectoryEntry d = GetLinkedNode(a, a.ehdv);
        if (d != null)
        {
            DirectoryEntry e = FindNodeRecursive(d, name);
            if (e != null)
                return e;
        }

        return null;
    }

    internal DirectoryEntry GetLinkedNode(DirectoryEntry a, uint index)
    {
        // MaxValue, out-of-range indexes and links back to the node itself give null.
        if (index != uint.MaxValue && index >= 0 && (index < (nodes.Count)) && (a != (this[index])))
        {
            return this[index];
        }

        return null;
    }

    internal MemoryStream SerializeNodes()
    {
        MemoryStream a = new MemoryStream();
        BinaryWriter b = new BinaryWriter(a, Encoding.Unicode);

        for (uint i = 0; i < nodes.Count; i++)
        {
            this[i].ehee(b);
        }

        DirectoryEntry c = new DirectoryEntry();
        // Pads with empty entries until the length is a multiple of 512; a stream that is already
        // aligned gets no padding.
        while (a.Length % 512 != 0)
        {
            c.ehee(b);
        }

        return a;
    }
}

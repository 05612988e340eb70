/*
 * Represents one trie node: it keeps a single byte key, hands its parent to the ContextHolder2
 * base, and indexes child nodes by the next byte in a dictionary, so each byte maps to at most one
 * child.
 */
using System.Collections.Generic;
internal sealed class TrieNode : ContextHolder2
{
    private readonly byte key;
    private readonly System.Collections.Generic.Dictionary<byte, ContextHolder2> children = new System.Collections.Generic.Dictionary<byte, ContextHolder2>();
    private TrieNode(byte ch, TrieNode parent)
        : base(parent)
    {
        key = ch;
    }
    internal static TrieNode Create(byte ch, TrieNode parent)
    {
        var result = new TrieNode(ch, parent);
        return result;
    }
    internal byte GetKey()
    {
        var result = key;
        return result;
    }
    internal int GetChildCount()
    {
        var result = children.Count;
        return result;
    }
    internal ContextHolder2 GetChild(byte ch)
    {
        if (children.TryGetValue(ch, out var value))
            return value;
        return null;
    }
    internal void AddChild(byte ch, ContextHolder2 node)
    {
        children.Add(ch, node);
    }
    /// <summary>
    /// Goes through Dictionary.Add, so a byte that already has a child throws ArgumentException
    /// instead of being replaced.
    /// </summary>
    internal void SetChild(byte ch, ContextHolder2 node)
    {
        AddChild(ch, node);
    }
    internal void RemoveChild(byte ch)
    {
        children.Remove(ch);
    }
}

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Equality covers offsets, kind and the positions list. The hash uses only startOffset, so equal
/// tokens always hash alike, and changing kind never moves a token to another bucket.
/// </summary>
internal sealed class CacheToken
{
    private readonly uint startOffset;
    private readonly uint endOffset;
    private char kind;
    private readonly List<int> positions;
    private LookupKey node;
    private readonly ITextRun owner;
    private bool resolved;

    public CacheToken(uint a, uint b, char c, List<int> d, ITextRun e)
    {
        startOffset = a;
        endOffset = b;
        kind = c;
        positions = d;
        owner = e;
    }

    public uint GetStartOffset()
    { return unchecked((uint)startOffset); }

    public uint GetEndOffset()
    { return endOffset; }

    public char GetKind()
    { return kind; }

    /// <summary>
    /// Returns a copy, so callers cannot change the stored list through it.
    /// </summary>
    public int[] GetPositions()
    { return positions.ToArray(); }

    public void SetKind(char a)
    { kind = a; }

    public LookupKey GetNode()
    { return node; }

    public void SetNode(LookupKey a)
    { node = a; }

    public bool IsResolved()
    { return resolved; }

    public void SetResolved(bool a)
    { resolved = a; }

    public ITextRun GetOwner()
    { return owner; }

    /// <inheritdoc/>
    public override bool Equals(object a)
    {
        CacheToken z = a as CacheToken;
        if (z == null) {
            return false;
        }
        if (z.positions.Count != positions.Count) {
            return false;
        }
        // Positions are compared element by element, so tokens with equal position values are
        // equal even when their lists are separate.
        if (!positions.SequenceEqual(z.positions)) {
            return false;
        }
        return startOffset == z.startOffset && endOffset == z.endOffset && kind == z.kind;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    { return unchecked((int)startOffset); }
}

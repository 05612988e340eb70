/*
 * Key for a segment, built from a start, an end, a delimiter, a list of indices and an owner, with
 * a parent and a mark that can be changed later. Two keys are equal when start, end, delimiter and
 * the index sequence match; owner, parent and mark play no part.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SegmentKey
{
    private readonly uint start;

    private readonly uint end;

    private char delimiter;

    private readonly List<int> indices;

    private ElementRef parent;

    private readonly DrawFlag owner;

    private bool marked;

    public SegmentKey(uint start, uint end, char delimiter, List<int> indices, DrawFlag owner)
    {
        this.start = start;
        this.end = end;
        this.delimiter = delimiter;
        // The list is stored by reference, so later changes the caller makes to it change this
        // key's equality; it must not be null.
        this.indices = indices;
        this.owner = owner;
    }

    public uint GetStart()
    {
        return start;
    }

    public uint GetEnd()
    {
        return end;
    }

    public char GetDelimiter()
    {
        return delimiter;
    }

    public int[] GetIndices()
    {
        // Returns a fresh array, so callers cannot change the key through it.
        return indices.ToArray();
    }

    public void SetDelimiter(char value)
    {
        // The delimiter takes part in Equals, so changing it while the key sits in a set or
        // dictionary alters which keys it matches.
        delimiter = value;
    }

    public ElementRef GetParent()
    {
        return parent;
    }

    public void SetParent(ElementRef value)
    {
        parent = value;
    }

    public bool IsMarked()
    {
        return marked;
    }

    public void SetMarked(bool value)
    {
        marked = value;
    }

    public DrawFlag GetOwner()
    {
        return owner;
    }

    public override bool Equals(object value)
    {
        SegmentKey other = value as SegmentKey;
        if (other == null)
        {
            return false;
        }
        // A cheap count check before the element-by-element SequenceEqual.
        if (other.indices.Count != indices.Count)
        {
            return false;
        }
        if (!indices.SequenceEqual(other.indices))
        {
            return false;
        }
        return start == other.start && end == other.end && delimiter == other.delimiter;
    }

    public override int GetHashCode()
    {
        // Uses start alone, which Equals also compares, so equal keys always share a hash; keys
        // differing only in end, delimiter or indices collide.
        return start.GetHashCode();
    }
}

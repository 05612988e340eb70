/*
 * Holds a fixed-size char array copied from an ArraySlice2 and tracks how many leading slots are
 * in use. Append and the indexer setter are the only writes that move length forward. Reset zeroes
 * both the count and the array, and the array never grows.
 */
using System;

internal sealed class CharBuffer
{
    internal readonly char[] chars;
    internal int length;

    public CharBuffer(ArraySlice2<char> sb)
    {
        this.chars = sb.ToArray();
        this.length = 0;
    }

    internal void Append(char cracker)
    {
        // Stores at the old length and then advances it, so appending when length equals
        // chars.Length throws IndexOutOfRangeException.
        this.chars[this.length++] = cracker;
    }

    internal void DecrementLast()
    {
        // Lowers the last used char by one code point, e.g. 'b' becomes 'a'; with length 0 the
        // index is -1 and the access throws.
        this.chars[this.length - 1]--;
    }

    public void Reset()
    {
        this.length = 0;
        Array.Clear((Array) this.chars, 0, this.chars.Length);
    }

    internal ArraySlice2<char> ToSpan()
    {
        return new ArraySlice2<char>(this.chars);
    }

    internal char this[int index]
    {
        get
        {
            return this.chars[index];
        }
        set
        {
            this.chars[index] = value;
            // Length becomes the highest written index plus one, so setting index 5 when length is
            // 2 makes length 6, and slots 2..4 count as used.
            this.length = Math.Max(this.length, index + 1);
        }
    }

    public ArraySlice<char> Slice(int collectionStartIntervalIndex, int length)
    {
        return new ArraySlice<char>(this.chars).Slice(collectionStartIntervalIndex, length);
    }

    public override string ToString()
    {
        return "Values: " + new ArraySlice2<char>(this.chars).Slice(0, this.length).ToString() + ", Error: " + new ArraySlice<char>(this.chars).ToString();
    }
}

/*
 * Keeps up to 32 boolean flags in one int and names them through a FlagNameList supplied by each
 * subclass, where a name's position in the list is its bit index. The indexer and the Has, Set and
 * Clear methods each read or change one bit, CopyFrom moves every bit between sets sharing one
 * name list, and ToString joins the names of set bits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

internal abstract class FlagSet5 : IEnumerable<string>
{
    protected abstract FlagNameList GetNameList();

    /// <summary>
    /// Bit n is flag n; C# masks an int shift count to five bits, so index 33 touches bit 1.
    /// </summary>
    private int flags;

    [IndexerName("Flag")]
    public bool this[int n]
    {
        get => (flags & (1 << n)) != 0;

        set
        {
            if (value)
                flags |= 1 << n;
            else
                flags &= ~(1 << n);
        }
    }

    public bool HasFlag(int index) => (flags & (1 << index)) != 0;

    public void SetFlag(int index, bool value)
    {
        if (value)
            flags |= 1 << index;
        else
            flags &= ~(1 << index);
    }

    public void SetFlag(int index) => flags |= 1 << index;

    public void ClearFlag(int index) => flags &= ~(1 << index);

    public void CopyFrom(FlagSet5 other)
    {
        // Reference comparison: bits are copied only between sets built on the same list instance,
        // since each bit means the name at that position.
        if (this.GetNameList() != other.GetNameList())
            throw new InvalidOperationException();

        this.flags = other.flags;
    }

    /// <summary>
    /// Yields all names, whether or not their bits are set.
    /// </summary>
    public IEnumerator<string> GetEnumerator() =>
        this.GetNameList().GetEnumerator();

    protected sealed class FlagNameList : IEnumerable<string>
    {
        private List<string> names;

        public FlagNameList() =>
            this.names = new List<string>();

        public FlagNameList(IEnumerable<string> names) =>
            this.names = new List<string>(names);

        public int AddName(string name)
        {
            this.names.Add(name);
            // The returned position is the bit index, so the third name added gets 2.
            return this.names.Count - 1;
        }

        public string NameAt(int index) => this.names[index];

        public int GetCount() => this.names.Count;

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IEnumerator<string> GetEnumerator() => this.names.GetEnumerator();
    }

    public override string ToString()
    {
        var names = this.GetNameList();
        var builder = new StringBuilder();

        // Flags 0b101 with names a, b, c give a and c with the separator between them; a set bit
        // beyond the last name makes NameAt throw.
        for (int count = 32, i = 0; i < count; ++i)
        {
            if ((flags & (1 << i)) == 0)
                continue;
            if (builder.Length > 0)
                builder.Append(StringDecoder2.GetString(1580462792));
            builder.Append(names.NameAt(i));
        }

        return builder.ToString();
    }

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}

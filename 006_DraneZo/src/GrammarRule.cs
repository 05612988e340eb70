/*
 * Stores a growable set of non-negative integers as bits in an array of ulong words, with bit b in
 * word b >> 6 at position b & 63. Add and UnionWith grow the array on demand, while Remove and
 * Contains treat bits past the end as absent; the array never shrinks. Union and Clone work on a
 * copy of the words. Equals and GetHashCode both ignore trailing zero words, so sets of different
 * capacity still compare equal.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
internal sealed partial class GrammarRule : ICloneable
{
    /// <summary>
    /// Bit storage; GetWords hands out this same array, so callers that change it change the set.
    /// </summary>
    protected internal ulong[] words;

    /// <summary>
    /// Masks a bit number down to its position within a word, 0 to 63.
    /// </summary>
    protected internal static readonly int BitMask = 63;

    public GrammarRule(ulong[] words)
    {
        this.words = words;
    }

    /// <summary>
    /// Starts with one word and unboxes each element as int, so an element that is not a boxed int
    /// throws InvalidCastException.
    /// </summary>
    public GrammarRule(IList<object> values)
        : this(64)
    {
        for (int i = 0; i < values.Count; i++)
        {
            int value = (int)values[i];
            Add(value);
        }
    }

    public GrammarRule(int size)
    {
        // Rounds the size up to whole words: size 64 gives 1 word, 65 gives 2, and size 0 gives
        // (-1 >> 6) + 1 = 0 words.
        words = new ulong[(size - 1 >> 6) + 1];
    }

    public static GrammarRule Of(int first)
    {
        // Sized to first + 1 so the word holding first exists: Of(70) allocates (70 >> 6) + 1 = 2
        // words.
        GrammarRule rule = new GrammarRule(first + 1);
        rule.Add(first);
        return rule;
    }

    public static GrammarRule Of(int first, int second)
    {
        GrammarRule rule = new GrammarRule(Math.Max(first, second) + 1);
        rule.Add(first);
        rule.Add(second);
        return rule;
    }

    public static GrammarRule Of(int first, int second, int third)
    {
        GrammarRule rule = new GrammarRule();
        rule.Add(first);
        rule.Add(second);
        rule.Add(third);
        return rule;
    }

    public static GrammarRule Of(int first, int second, int third, int fourth)
    {
        GrammarRule rule = new GrammarRule();
        rule.Add(first);
        rule.Add(second);
        rule.Add(third);
        rule.Add(fourth);
        return rule;
    }

    public GrammarRule Union(GrammarRule other)
    {
        // A null argument returns this instance rather than a copy, so changing the result then
        // changes the receiver.
        if (other == null)
        {
            return this;
        }
        GrammarRule result = (GrammarRule)Clone();
        result.UnionWith(other);
        return result;
    }

    public void Add(int bit)
    {
        int index = WordIndex(bit);
        // Only non-negative bits are accepted: a negative bit gives a negative index, which passes
        // this check and then throws IndexOutOfRangeException on the array access.
        if (index >= words.Length)
        {
            EnsureCapacity(bit);
        }
        words[index] |= BitFor(bit);
    }

    public void EnsureCapacity(int bit)
    {
        // Grows to the larger of double the current words and just enough for bit. Example: 1 word
        // and Add(200) gives max(2, 4) = 4 words.
        ulong[] array = new ulong[Math.Max(words.Length << 1, WordsNeeded(bit))];
        Array.Copy(words, 0, array, 0, words.Length);
        words = array;
    }

    public void UnionWith(GrammarRule other)
    {
        if (other == null)
        {
            return;
        }
        // Growing first lets the loop below cover every word of other; words of this set beyond
        // other's length keep their bits.
        if (other.words.Length > words.Length)
        {
            Resize(other.words.Length);
        }
        for (int i = Math.Min(words.Length, other.words.Length) - 1; i >= 0; i--)
        {
            words[i] |= other.words[i];
        }
    }

    internal bool IsEmpty()
    {
        for (int i = words.Length - 1; i >= 0; i--)
        {
            if (words[i] != 0)
            {
                return false;
            }
        }
        return true;
    }

    public object Clone()
    {
        try
        {
            GrammarRule copy = (GrammarRule)MemberwiseClone();
            // MemberwiseClone copies the array reference only, so words is replaced by a new copy
            // to keep the clone independent.
            copy.words = new ulong[words.Length];
            Array.Copy(words, 0, copy.words, 0, words.Length);
            return copy;
        }
        catch (Exception innerException)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580709237), innerException);
        }
    }

    public int Count()
    {
        int count = 0;
        for (int i = words.Length - 1; i >= 0; i--)
        {
            ulong word = words[i];
            if (word != 0)
            {
                // Tests all 64 positions of each nonzero word; casting 1L << 63 to ulong yields
                // the top bit.
                for (int bit = 63; bit >= 0; bit--)
                {
                    if ((word & (ulong)(1L << bit)) != 0)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }

    public bool Contains(int bit)
    {
        if (bit < 0)
        {
            return false;
        }
        // Negative bits and bits past the stored words are reported absent instead of throwing.
        int index = WordIndex(bit);
        if (index >= words.Length)
        {
            return false;
        }
        return (words[index] & BitFor(bit)) != 0;
    }

    public void Remove(int bit)
    {
        int index = WordIndex(bit);
        // Bits beyond the current words are already absent, so nothing is done and the array is
        // not grown.
        if (index < words.Length)
        {
            words[index] &= ~BitFor(bit);
        }
    }

    public int GetCapacity()
    {
        return words.Length << 6;
    }

    public int GetWordCount()
    {
        return words.Length;
    }

    public int[] ToArray()
    {
        int[] array = new int[Count()];
        int position = 0;
        // Walks every position in ascending order, so the result is sorted; its length comes from
        // Count.
        for (int i = 0; i < (words.Length << 6); i++)
        {
            if (Contains(i))
            {
                array[position++] = i;
            }
        }
        return array;
    }

    public ulong[] GetWords()
    {
        return words;
    }

    private static int WordIndex(int bit)
    {
        return bit >> 6;
    }

    public override string ToString()
    {
        return Format(null);
    }

    public string Format(string[] names)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string separator = StringDecoder2.GetString(1580709144);
        bool flag = false;
        stringBuilder.Append('{');
        for (int i = 0; i < (words.Length << 6); i++)
        {
            if (Contains(i))
            {
                // flag becomes true only after the first element, so the separator goes between
                // elements and never before the first. Example: {3, 5} gives "{3", the separator,
                // then "5}".
                if (i > 0 & flag)
                {
                    stringBuilder.Append(separator);
                }
                // names is indexed by bit number, so it needs an entry for every set bit up to the
                // highest one.
                if (names != null)
                {
                    stringBuilder.Append(names[i]);
                }
                else
                {
                    stringBuilder.Append(i);
                }
                flag = true;
            }
        }
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    public override bool Equals(object obj)
    {
        GrammarRule other = obj as GrammarRule;
        if (obj == null || other == null)
        {
            return false;
        }
        // Shared words must match exactly, and any extra words on the longer side must all be
        // zero. Example: a 1-word set {3} equals a 4-word set {3}.
        int shared = Math.Min(words.Length, other.words.Length);
        for (int i = 0; i < shared; i++)
        {
            if (words[i] != other.words[i])
            {
                return false;
            }
        }
        if (words.Length > shared)
        {
            for (int j = shared; j < words.Length; j++)
            {
                if (words[j] != 0)
                {
                    return false;
                }
            }
        }
        else if (other.words.Length > shared)
        {
            for (int k = shared; k < other.words.Length; k++)
            {
                if (other.words[k] != 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public override int GetHashCode()
    {
        // Starts from 1234, XORs in each word times its 1-based position, then folds the high 32
        // bits onto the low ones; zero words add nothing, which keeps the hash consistent with
        // Equals.
        ulong hash = 1234;
        for (int i = words.Length - 1; i >= 0; i--)
        {
            hash ^= words[i] * (ulong)(i + 1);
        }
        return (int)((hash >> 32) ^ hash);
    }

    private static ulong BitFor(int bit)
    {
        // Only the low six bits pick the position: bit 70 gives 1 << 6, and WordIndex places it in
        // word 1.
        int shift = bit & BitMask;
        return (ulong)(1L << shift);
    }

    private void Resize(int length)
    {
        ulong[] array = new ulong[length];
        // Copies only what fits, so a smaller length would drop high words; UnionWith calls it
        // only to grow.
        int count = Math.Min(length, words.Length);
        Array.Copy(words, 0, array, 0, count);
        words = array;
    }

    private static int WordsNeeded(int bit)
    {
        // Number of words needed to hold bit: bit 63 needs 1, bit 64 needs 2.
        return (bit >> 6) + 1;
    }
}

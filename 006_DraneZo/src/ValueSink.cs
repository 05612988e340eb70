/*
 * Holds a run of text together with per-character arrays (firstLevels, levels and groups) and a
 * flipped flag. The constructor pads or trims each array to the text length. When no mapping is
 * given and end is non-negative, it fills levels with end. Flip reverses the text, levels and
 * groups together and toggles flipped, while firstLevels keeps its order. CollectItems adds one
 * ValueRun, built from levels when they exist and otherwise from -1 and the text length.
 */
using System;
using System.Collections.Generic;

/// @cond
internal sealed class ValueSink : CounterNode
{
    protected string text;
    protected int[] firstLevels;
    protected int[] levels;
    protected int[][] groups;
    protected bool flipped;

    public ValueSink(int start, int end, string strtext, int[] charinfo, int[] mapping, int[][] chinfo, bool isExtended) : base(start, end)
    {
        // Null text counts as length 0, so any non-null array given here is resized to be empty.
        var chl = strtext?.Length ?? 0;

        text        = strtext;
        firstLevels = FixArrayLengthLocal(charinfo,   chl);
        // For example, with no mapping, end 2 and text "abc", levels becomes [2,2,2]. With no
        // mapping and end -1, levels stays null.
        levels      = CalcMapLocal(mapping, end, chl);
        groups      = FixArrayLengthLocal(chinfo,     chl);
        flipped     = isExtended;
    }

    public string GetText()
    {
        return text;
    }

    public int[] GetFirstLevels()
    {
        return firstLevels;
    }

    public int[] GetLevels()
    {
        return levels;
    }

    public int[] GetLevelRange(int start, int end)
    {
        if (levels != null)
        {
            // Copies the half-open range from start to end; for example, start 1 and end 3 give
            // levels[1] and levels[2].
            int l = end - start;
            int[] map = new int[l];

            for (int i = 0; i < l; i++)
            {
                map[i] = levels[start + i];
            }

            return map;
        }

        return null;
    }

    public int GetLevelAt(int n)
    {
        if (n > text.Length)
        {
            throw new IndexOutOfRangeException();
        }

        if (levels != null)
        {
            return levels[n];
        }

        // A result of -1 means no levels were supplied.
        return -1;
    }

    public override List<ValueRun> CollectItems(List<ValueRun> obj)
    {
        ValueRun result;
        if (GetLevels() != null)
        {
            result = new ValueRun(this, GetLevels());
        }
        else
        {
            result = new ValueRun(this, -1, text.Length);
        }
        obj.Add(result);
        return obj;
    }

    public int[][] GetGroups()
    {
        return groups;
    }

    public int[] GetGroupAt(int n)
    {
        if (n > text.Length)
        {
            throw new IndexOutOfRangeException();
        }

        if (groups != null)
        {
            return groups[n];
        }

        return null;
    }

    public void Flip(bool hinting)
    {
        // Empty text leaves everything unchanged, including the flipped flag.
        if (text.Length > 0)
        {
            text = StringReverser.Reverse(text);
            if (levels != null)
            {
                Reverse(levels);
            }

            if (groups != null)
            {
                Reverse(groups);
            }
            flipped = !flipped;
            if (hinting)
            {
                // Character mapping is applied after reversal and only when hinting is requested.
                text = CharMapper.Map(text);
            }
        }
    }

    public void Transform()
    {
        // Maps the characters in place without reversing anything or touching the level and group
        // arrays.
        if (text.Length <= 0)
            return;
        text = CharMapper.Map(text);
    }

    public bool IsFlipped()
    {
        return flipped;
    }

    private static int[] FixArrayLengthLocal(int[] arr, int expectedLength)
    {
        // Null passes through unchanged, and an array that already has the right length is
        // returned as the same instance.
        if (arr == null)
            return arr;

        if (arr.Length == expectedLength)
            return arr;

        // Extra entries are dropped and missing ones stay zero; for example, [1,2] resized to 3
        // gives [1,2,0].
        var tmp = new int[expectedLength];
        var limit = arr.Length;
        for (var i = 0; i < limit && i < expectedLength; i++)
        {
            tmp[i] = arr[i];
        }

        return tmp;
    }

    private static int[][] FixArrayLengthLocal(int[][] arr, int expectedLength)
    {
        if (arr == null)
            return arr;

        if (arr.Length == expectedLength)
            return arr;

        // Here missing rows stay null instead of zero.
        var tmp = new int[expectedLength][];
        var limit = arr.Length;
        for (var i = 0; i < limit && i < expectedLength; i++)
        {
            tmp[i] = arr[i];
        }

        return tmp;
    }

    private static int[] CalcMapLocal(int[] mapping, int end, int chlen)
    {
        if (mapping == null && end >= 0)
        {
            mapping = new int[chlen];
            for (var i = 0; i < chlen; i++)
            {
                mapping[i] = end;
            }
        }

        return FixArrayLengthLocal(mapping, chlen);
    }

    private static void Reverse(int[] arr)
    {
        int start = 0;
        int end = arr.Length;
        
        // Elements are swapped in mirror pairs up to the midpoint, so the middle element of an
        // odd-length array stays put; for example, [1,2,3] becomes [3,2,1].
        for (int half = end / 2; start < half; ++start)
        {
            int mirrorIndex = end - start - 1;
            int temp = arr[mirrorIndex];
            arr[mirrorIndex] = arr[start];
            arr[start] = temp;
        }
    }

    private static void Reverse(int[][] arr)
    {
        int start = 0;
        int end = arr.Length;
        
        for (int half = end / 2; start < half; ++start)
        {
            int mirrorIndex = end - start - 1;
            int[] temp = arr[mirrorIndex];
            arr[mirrorIndex] = arr[start];
            arr[start] = temp;
        }
    }

    internal sealed class StringReverser
    {
        public static string Reverse(string str)
        {
            // orig and arr are the same array, so Array.Reverse reverses the characters that build
            // the result. The reversal works on UTF-16 code units, which also reverses the two
            // halves of any surrogate pair.
            char[] arr = str.ToCharArray();
            char[] orig = arr;
            Array.Reverse(orig);
            string result = new string(arr);
            return result;
        }
    }
}
/// @endcond

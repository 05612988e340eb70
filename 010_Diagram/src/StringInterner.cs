/// <summary>
/// Returns one shared string instance for equal text, given either a string or a char range, using
/// a chained hash table whose bucket count is a power of two. Intern and InternSpan compute the
/// same hash for the same characters, so text stored through one is found by the other. The hash
/// seed comes from Environment.TickCount, so bucket placement can differ between instances.
/// </summary>
internal sealed class StringInterner
{
    private int count ;
    private StringEntry[] buckets ;
    private int seed ;
    /// <summary>
    /// mask is the bucket count minus one; 31 gives 32 buckets.
    /// </summary>
    private int mask = 31;
    public StringInterner()
    {
        buckets = new StringEntry[mask + 1];
        seed = global::System.Environment.TickCount;
        return;
    }

    public string Intern(string text)
    {
        // Null and empty input return string.Empty and are never stored.
        if (text == null)
        {
            return string.Empty;
        }
        int num1 = text.Length;
        if ((num1 == 0))
        {
            return string.Empty;
        }
        int num2 = num1 + seed;
        for (int num3 = 0; (num3 < text.Length); num3 = num3 + 1)
        {
            num2 += (num2 << 7) ^ text[num3];
        }
        // Extra shifts mix high bits into the low bits that pick the bucket. A negative hash still
        // gives a valid index because mask is positive.
        num2 -= num2 >> 0x11;
        num2 -= num2 >> 0xb;
        num2 -= num2 >> 5;
        for (StringEntry entry1 = buckets[num2 & mask]; (entry1 != null); entry1 = entry1.next)
        {
            if (((entry1.hashCode == num2) && entry1.value.Equals(text)))
            {
                return entry1.value;
            }
        }
        return this.AddEntry(text, num2);
    }

    public string InternSpan(char[] chArray1, int num1, int num2)
    {
        // A zero length returns string.Empty; otherwise the range from num1 of length num2 must
        // lie inside chArray1.
        if ((num2 == 0))
        {
            return string.Empty;
        }
        int num3 = num2 + seed;
        num3 += (num3 << 7) ^ chArray1[num1];
        int num4 = num1 + num2;
        for (int num5 = num1 + 1; (num5 < num4); num5 = num5 + 1)
        {
            num3 += (num3 << 7) ^ chArray1[num5];
        }
        num3 -= num3 >> 0x11;
        num3 -= num3 >> 0xb;
        num3 -= num3 >> 5;
        for (StringEntry entry1 = buckets[num3 & mask]; (entry1 != null); entry1 = entry1.next)
        {
            if (((entry1.hashCode == num3) && TextEquals(entry1.value, chArray1, num1, num2)))
            {
                return entry1.value;
            }
        }
        return this.AddEntry(new string( chArray1, num1, num2), num3);
    }

    private string AddEntry(string text, int num1)
    {
        int num2 = num1 & mask;
        StringEntry entry1 = new StringEntry( text, num1, buckets[num2]);
        buckets[num2] = entry1;
        // Growth happens when the count before the increment equals mask, so the 32nd entry
        // doubles 32 buckets to 64.
        if ((count++ == mask))
        {
            this.Grow();
        }
        return entry1.value;
    }

    /// <summary>
    /// Relinks the existing entries into the doubled table using each entry's stored hash, so no
    /// hash is recomputed. Hash 37 moves from bucket 5 to bucket 37.
    /// </summary>
    private void Grow()
    {
        int num2 = (mask * 2) + 1;
        StringEntry[] entries1 = new StringEntry[num2 + 1];
        StringEntry[] entries2 = buckets;
        for (int num3 = 0; (num3 < entries2.Length); num3 = num3 + 1)
        {
            StringEntry entry1 = entries2[num3];
            while ((entry1 != null))
            {
                int num1 = entry1.hashCode & num2;
                StringEntry entry2 = entry1.next;
                entry1.next = entries1[num1];
                entries1[num1] = entry1;
                entry1 = entry2;
            }
        }
        buckets = entries1;
        mask = num2;
    }

    private static bool TextEquals(string text, char[] chArray1, int num1, int num2)
    {
        if ((text.Length != num2))
        {
            return false;
        }
        for (int num3 = 0; (num3 < text.Length); num3 = num3 + 1)
        {
            if ((text[num3] != chArray1[num1 + num3]))
            {
                return false;
            }
        }
        return true;
    }

    private sealed class StringEntry
    {
        /// <summary>
        /// hashCode and value are fixed; next changes when Grow relinks the chains.
        /// </summary>
        internal readonly int hashCode;
        internal StringEntry next;
        internal readonly string value;
        public StringEntry(string text, int num1, StringEntry entry1)
        {
            value = text;
            hashCode = num1;
            next = entry1;
        }
    }

}

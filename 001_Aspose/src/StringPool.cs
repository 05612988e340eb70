/*
 * Interns strings so that equal text, whether given as a string or as a slice of a char array,
 * returns one shared string instance. Entries live in a chained hash table whose bucket count is a
 * power of two, starting at 32 and doubling once the entry count reaches it. The hash is seeded
 * per instance from Environment.TickCount, so bucket placement differs between pools. Null and
 * empty input return string.Empty and are never stored.
 */
using System;

sealed class StringPool
{
    private class HashEntry
    {

        /// <summary>
        /// Kept so lookups can reject mismatches before comparing text, and so Resize can rehash
        /// without rereading the string.
        /// </summary>
        internal readonly int hash;

        internal readonly string value;

        internal HashEntry next;

        public HashEntry(string value, int hash, HashEntry next)
        {
            this.value = value;
            this.hash = hash;
            this.next = next;
        }
    }

    private int count;

    private HashEntry[] buckets;

    private int seed;

    private int mask = 31;

    public StringPool()
    {
        buckets = new HashEntry[mask + 1];
        seed = System.Environment.TickCount;
    }

    public string Intern(string text)
    {
        if (text == null)
        {
            return string.Empty;
        }
        int length = text.Length;
        if (length == 0)
        {
            return string.Empty;
        }
        int hashCode = length + seed;
        for (int i = 0; i < text.Length; i++)
        {
            // Both Intern overloads mix characters the same way, so a string and an equal char
            // slice land in the same bucket; the arithmetic wraps on overflow.
            hashCode += (hashCode << 7) ^ text[i];
        }
        hashCode -= hashCode >> 17;
        hashCode -= hashCode >> 11;
        hashCode -= hashCode >> 5;
        // hashCode may be negative, but masking with the non-negative mask still gives an index
        // from 0 to mask.
        for (HashEntry entry = buckets[hashCode & mask]; entry != null; entry = entry.next)
        {
            if (entry.hash == hashCode && entry.value.Equals(text))
            {
                return entry.value;
            }
        }
        return this.Add(text, hashCode);
    }

    public string Intern(char[] chars, int start, int length)
    {
        if (length == 0)
        {
            return string.Empty;
        }
        int hashCode = length + seed;
        hashCode += (hashCode << 7) ^ chars[start];
        for (int i = start + length, j = start + 1; j < i; j++)
        {
            hashCode += (hashCode << 7) ^ chars[j];
        }
        hashCode -= hashCode >> 17;
        hashCode -= hashCode >> 11;
        hashCode -= hashCode >> 5;
        for (HashEntry entry = buckets[hashCode & mask]; entry != null; entry = entry.next)
        {
            if (entry.hash == hashCode && this.areEqual(entry.value, chars, start, length))
            {
                return entry.value;
            }
        }
        return this.Add(new string(chars, start, length), hashCode);
    }

    private string Add(string text, int hashCode)
    {
        int index = hashCode & mask;
        HashEntry entry = new HashEntry(text, hashCode, buckets[index]);
        buckets[index] = entry;
        // count is compared before it increments: adding the 32nd entry finds count 31 equal to
        // mask 31 and grows the table to 64 buckets.
        if (count++ == mask)
        {
            this.Resize();
        }
        return entry.value;
    }

    private void Resize()
    {
        HashEntry entry;
        HashEntry following;
        int index;
        int newMask = mask * 2 + 1;
        HashEntry[] newBuckets;
        HashEntry[] oldBuckets = buckets;
        newBuckets = new HashEntry[newMask + 1];
        for (int j = 0; j < oldBuckets.Length; j++)
        {
            for (entry = oldBuckets[j]; entry != null; entry = following)
            {
                // Each entry is moved by its stored hash under the wider mask and pushed onto the
                // front of its new chain.
                index = entry.hash & newMask;
                following = entry.next;
                entry.next = newBuckets[index];
                newBuckets[index] = entry;
            }
        }
        buckets = newBuckets;
        mask = newMask;
    }

    private bool areEqual(string text, char[] chars, int start, int length)
    {
        if (text.Length != length)
        {
            return false;
        }
        for (int j = 0; j < text.Length; j++)
        {
            if (text[j] != chars[start + j])
            {
                return false;
            }
        }
        return true;
    }
}

using System.Collections.Generic;

/// <summary>
/// Two-way map: codesByKey holds the code sequence for each key, and keysByCodes lists every key
/// that registered a given sequence, in registration order.
/// </summary>
internal sealed class CharCodeMap : sxy, IMapping, IUintSet
{
    public CharCodeMap(hsz a) : base(a)
    {
    }

    internal readonly Dictionary<uint, List<int>> codesByKey = new Dictionary<uint, List<int>>();

    /// <summary>
    /// SequenceComparer lets lookups with a freshly built list, as in ToId, find an entry stored
    /// under a different list with the same contents.
    /// </summary>
    internal readonly Dictionary<List<int>, List<uint>> keysByCodes = new Dictionary<List<int>, List<uint>>(new SequenceComparer());

    public string GetNameOf(uint a)
    {
        if (!codesByKey.ContainsKey(a))
        {
            // An unknown key yields an empty name, not null.
            return string.Empty;
        }

        System.Text.StringBuilder b = new System.Text.StringBuilder();

        int d;

        foreach (int e in codesByKey[a])
        {
            d = e;
            // ConvertFromUtf32 throws for lone surrogates and for values above 0x10FFFF. The cast
            // then keeps only the low 16 bits, so 0x110000 becomes U+0000.
            try
            {
                b.Append(char.ConvertFromUtf32(d));
            }
            catch
            {
                b.Append((char)d);
            }
        }

        return b.ToString();
    }

    /// <summary>
    /// The stored list is returned, not a copy, so changes made by the caller alter the map.
    /// </summary>
    public List<int> GetCodesOf(uint a)
    {
        return codesByKey.ContainsKey(a) ? codesByKey[a] : new List<int>();
    }

    /// <summary>
    /// Returns the first mapped code, or 0 when the key is absent. An empty list stored for the key
    /// makes the indexer throw.
    /// </summary>
    public int GetWidthOf(uint a)
    {
        return codesByKey.ContainsKey(a) ? codesByKey[a][0] : 0;
    }

    public bool Remove(uint a)
    {
        return codesByKey.ContainsKey(a);
    }

    /// <summary>
    /// Returns 0 both for an unmapped sequence and for a sequence whose first key is 0.
    /// </summary>
    public uint GetIdOf(List<int> a)
    {
        return keysByCodes.ContainsKey(a) ? keysByCodes[a][0] : 0;
    }

    public uint ToId(int a)
    {
        return GetIdOf(new List<int>(new int[] { a }));
    }

    /// <summary>
    /// The stored key list is returned, not a copy.
    /// </summary>
    public List<uint> ToIdList(List<int> a)
    {
        return keysByCodes.ContainsKey(a) ? keysByCodes[a] : new List<uint>();
    }

    public List<uint> ToIdList(int a)
    {
        return ToIdList(new List<int>(new int[] { a }));
    }

    public List<uint> GetAllKeys()
    {
        return new List<uint>(codesByKey.Keys);
    }

    /// <summary>
    /// When fbmq is set, keys rejected by the fbmp check are dropped silently and Clear is skipped.
    /// Codes for an existing key are appended, not replaced.
    /// </summary>
    public void SetValue(uint a, List<int> b)
    {
        if (fbmq && !fbmp.__n3b69ea7b488166f8b5d77b85(a))
        {
            return;
        }

        if (!codesByKey.ContainsKey(a))
        {
            codesByKey[a] = new List<int>(b);
        }
        else
        {
            codesByKey[a].AddRange(b);
        }

        if (!keysByCodes.ContainsKey(b))
        {
            keysByCodes[b] = new List<uint>();
        }

        // A key gains one more reverse entry on every call, so it can appear under several
        // sequences.
        keysByCodes[b].Add(a);
        Clear();
    }

    public void SetValue(uint a, int[] b)
    {
        if (fbmq && !fbmp.__n3b69ea7b488166f8b5d77b85(a))
        {
            return;
        }

        List<int> c = new List<int>(b);

        if (!codesByKey.ContainsKey(a))
        {
            codesByKey[a] = new List<int>(b);
        }
        else
        {
            codesByKey[a].AddRange(b);
        }

        if (!keysByCodes.ContainsKey(c))
        {
            keysByCodes[c] = new List<uint>();
        }

        keysByCodes[c].Add(a);
        Clear();
    }

    public void AddValue(uint a, int b)
    {
        AddValue(a, new List<int>(new int[] { b }));
    }

    /// <summary>
    /// Unlike SetValue, this replaces the key's codes and skips the fbmq filter. The key stays
    /// listed under its earlier sequence in keysByCodes.
    /// </summary>
    public void AddValue(uint a, List<int> b)
    {
        codesByKey[a] = new List<int>(b);
        if (!keysByCodes.ContainsKey(b))
        {
            keysByCodes[b] = new List<uint>();
        }

        keysByCodes[b].Add(a);
        Clear();
    }

    public void SetValue(uint a, int b)
    {
        SetValue(a, new List<int>(new int[] { b }));
    }

    /// <summary>
    /// The unchecked cast wraps values above int.MaxValue, so 4294967295 is stored as -1.
    /// </summary>
    public void SetValue(uint a, uint b)
    {
        SetValue(a, new List<int>(new int[] { (int)b }));
    }

    public void SetValue(uint a, char b)
    {
        SetValue(a, new List<int>(new int[] { (int)b }));
    }

    /// <summary>
    /// The high 32 bits are dropped, so 0x100000041 is stored as 0x41.
    /// </summary>
    public void SetValue(uint a, long b)
    {
        SetValue(a, new List<int>(new int[] { (int)b }));
    }

    public shn GetItem(uint a)
    {
        return new shn(GetNameOf(a));
    }

    public uint GetKey(shn a)
    {
        return ToId((int)a);
    }

    public List<uint> GetKeysFor(shn a)
    {
        return ToIdList((int)a);
    }

    public void Assign(uint a, shn b)
    {
        // An InvalidCastException while converting b is reported as a font usage error.
        try
        {
            SetValue(a, (int)b);
        }
        catch (System.InvalidCastException)
        {
            throw new DraneZo.IncorrectFontUsageException(StringDecoder.cnxq(-1297310536));
        }
    }

    /// <summary>
    /// Both directions are cleared together so neither keeps entries the other lacks.
    /// </summary>
    public void Reset()
    {
        codesByKey.Clear();
        keysByCodes.Clear();
    }

    public int GetCount()
    {
        return codesByKey.Keys.Count;
    }

    /// <summary>
    /// Sequences are equal when they have the same length and the same elements in the same order.
    /// A null list throws.
    /// </summary>
    public sealed class SequenceComparer : IEqualityComparer<List<int>>
    {
        public bool Equals(List<int> a, List<int> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }

            for (int c = 0; c < a.Count; c++)
            {
                if (a[c] != b[c])
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(List<int> a)
        {
            int b = 17;
            for (int c = 0; c < a.Count; c++)
            {
                // Order matters: {1,2} hashes to 9018 and {2,1} to 9040. Overflow wraps silently.
                b = b * 23 + a[c];
            }

            return b;
        }
    }
}

/*
 * Maps repeated nodes onto the first equal one already seen. Deduplicate screens each node and
 * fingerprints candidates with GetHash, which walks values ten levels deep and reduces nested
 * dictionaries and lists to SHA-512 hex digests. It then groups nodes by fingerprint and confirms
 * each match with qhy.eogo before recording a replacement. Fingerprints, groups and replacements
 * are keyed by the int from GetDepth() and persist for the instance's lifetime.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

internal sealed partial class NodeDeduplicator : ghn
{
    public NodeDeduplicator()
    {
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    protected override bool ShouldInclude(IPdfDictionary dictionary, string key)
    {
        bool included = base.ShouldInclude(dictionary, key);
        bool isExcludedKey = key == ResourceStrings.GetText(-924395898);
        // Keys the base excludes stay excluded. When enabled is false, the one resource-string key
        // is dropped as well.
        return !included ? false : (this.GetEnabled() ? true : !isExcludedKey);
    }

    private static char ToHexDigit(byte value)
    {
        // Nibbles 0–9 map to '0'–'9' and 10–15 map to 'A'–'F', so 0x3C becomes "3C", giving 128
        // characters per hash.
        bool isLetter = value > 9;
        char digit;
        if (isLetter)
        {
            digit = (char)(65 + (value - 10));
        }
        else
        {
            digit = (char)(48 + value);
        }
        return digit;
    }

    private string HashBytes(byte[] data)
    {
        byte[] hash;
        using (SHA512 sha512 = SHA512.Create())
        {
            hash = sha512.ComputeHash(data);
        }
        StringBuilder builder = new StringBuilder();
        foreach (byte value in hash)
        {
            builder.Append(NodeDeduplicator.ToHexDigit((byte)(value >> 4)));
            builder.Append(NodeDeduplicator.ToHexDigit((byte)(value & 15)));
        }
        return builder.ToString();
    }

    private string HashText(StringBuilder text)
    {
        return this.HashBytes(Encoding.UTF8.GetBytes(text.ToString()));
    }

    private void AppendDictionary(IPdfDictionary dictionary, int depth, StringBuilder output)
    {
        bool exhausted = depth <= 0;
        if (!exhausted)
        {
            List<string> keys = new List<string>(dictionary.__n5d3c5fe75f2046e359460b56());
            // Sorting makes the digest independent of key order. The default string comparer used
            // here is culture-sensitive.
            keys.Sort();
            StringBuilder builder = new StringBuilder();
            foreach (string key in keys)
            {
                bool skip = key == ResourceStrings.GetText(-924817546);
                if (!skip)
                {
                    builder.Append(' ');
                    builder.Append(key);
                    builder.Append(' ');
                    this.AppendValue(dictionary[key], depth - 1, builder);
                }
            }
            // Only the digest is appended, so each dictionary adds a fixed 128 characters. A depth
            // of 0 or below adds nothing.
            output.Append(this.HashText(builder));
        }
    }

    /// <summary>
    /// There is no depth check here, because AppendValue stops at zero.
    /// </summary>
    private void AppendList(IPageList list, int depth, StringBuilder output)
    {
        StringBuilder builder = new StringBuilder();
        foreach (IPage item in list)
        {
            builder.Append(' ');
            this.AppendValue(item, depth - 1, builder);
        }
        output.Append(this.HashText(builder));
    }

    private void AppendValue(IPage value, int depth, StringBuilder output)
    {
        if (value == null || depth == 0)
        {
            return;
        }
        // The first non-null kind wins. Resources go to caxl and add nothing to output, and a
        // value of no known kind adds one space.
        if (value.GetResources() != null)
        {
            this.caxl(value.GetResources());
            return;
        }
        if (value.GetCatalog() != null)
        {
            this.AppendDictionary(value.GetCatalog(), depth, output);
            return;
        }
        if (value.GetPageList() != null)
        {
            this.AppendList(value.GetPageList(), depth, output);
            return;
        }
        if (value.__n3eb504e976cedfa1d9ef3870() != null)
        {
            output.Append(value.__n3eb504e976cedfa1d9ef3870().ToString());
            return;
        }
        if (value.GetAnnotations() != null)
        {
            output.Append(value.GetAnnotations().__n7694b51fe7a2e9e4fcba6568());
            return;
        }
        if (value.GetSize() != null)
        {
            double number = value.GetSize().__n64c73d435260cf7329bf3c3a();
            output.Append(number.ToString());
            return;
        }
        output.Append(' ');
    }

    private string GetHash(INodeLink2 node)
    {
        // Two nodes that return the same GetDepth() value share one cached fingerprint.
        int id = node.GetDepth();
        if (this.hashCache.ContainsKey(id))
        {
            return this.hashCache[id];
        }
        StringBuilder builder = new StringBuilder();
        // Only values at depths 10 down to 1 contribute to the fingerprint.
        this.AppendValue(node, 10, builder);
        string hash = builder.ToString();
        this.hashCache[id] = hash;
        return hash;
    }

    protected override INodeLink2 Deduplicate(INodeLink2 node)
    {
        IPdfDictionary catalog = node.GetCatalog();
        string typeKey = ResourceStrings.GetText(-924813272);
        // Only nodes with resources, or whose catalog has either of two keys or a typed entry
        // matching one of two strings, are candidates. All other nodes pass through unchanged.
        bool candidate = node.GetResources() != null
            || (catalog != null
                && (catalog.__ndf80df78e2868621e7fa627a(ResourceStrings.GetText(-924815338))
                    || catalog.__ndf80df78e2868621e7fa627a(ResourceStrings.GetText(-924396569))
                    || (catalog[typeKey] != null
                        && catalog[typeKey].__n3eb504e976cedfa1d9ef3870() != null
                        && (catalog[typeKey].__n3eb504e976cedfa1d9ef3870().ToString() == ResourceStrings.GetText(-924815338)
                            || catalog[typeKey].__n3eb504e976cedfa1d9ef3870().ToString() == ResourceStrings.GetText(-924351415)))));
        if (candidate)
        {
            int id = node.GetDepth();
            if (this.replacements[id] != null)
            {
                return this.replacements[id];
            }
            string hash = this.GetHash(node);
            if (this.groups[hash] == null)
            {
                this.groups[hash] = new Dictionary<int, INodeLink2>();
            }
            // A node already in its group is the kept instance, so it is returned as is.
            if (this.groups[hash].ContainsKey(id))
            {
                return node;
            }
            // A shared hash only shortlists a node, and eogo must confirm it. For example, A (id
            // 1) and B (id 2) hash alike; A joins the group, B matches A, so replacements[2]
            // becomes A.
            foreach (KeyValuePair<int, INodeLink2> entry in this.groups[hash])
            {
                INodeLink2 existing = entry.Value;
                if (qhy.eogo(node.GetCatalog(), existing.GetCatalog(), 15, false))
                {
                    this.replacements[id] = existing;
                    return existing;
                }
            }
            this.groups[hash].Add(id, node);
        }
        return node;
    }

    public void Register(IPage page)
    {
        this.cfkj(page);
    }

    public IPair<int, INodeLink2> GetReplacements()
    {
        // Returns the live map, which later Deduplicate calls keep changing.
        return this.replacements;
    }

    private IPair<string, Dictionary<int, INodeLink2>> groups = new IPair<string, Dictionary<int, INodeLink2>>();

    private IPair<int, INodeLink2> replacements = new IPair<int, INodeLink2>();

    private IPair<int, string> hashCache = new IPair<int, string>();

    private bool enabled;
}

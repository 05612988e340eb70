/*
 * Holds a list of ManifestEntry items. GetGlyphs wraps each entry under one looked-up name,
 * GetTables returns nothing, and FormatEntry formats the entry whose path matches a given string.
 */
using System.Collections.Generic;

internal sealed class FormParameters : IBlockProvider
{
    private wqn source;
    private System.Collections.Generic.List<ManifestEntry> entries =
        new System.Collections.Generic.List<ManifestEntry>();

    internal System.Collections.Generic.List<ManifestEntry> GetEntries()
    {
        return this.entries;
    }

    /// <summary>
    /// The list is kept by reference, so later changes made by the caller show up in GetGlyphs and
    /// FormatEntry; a null list makes both throw when they enumerate it.
    /// </summary>
    internal void SetEntries(System.Collections.Generic.List<ManifestEntry> value)
    {
        this.entries = value;
    }

    /// <summary>
    /// Only the first entry with an equal path counts. If it has no name, the input comes back
    /// unchanged; otherwise the input and the name go through a looked-up format string. If no
    /// entry matches, string.Empty is returned.
    /// </summary>
    internal string FormatEntry(string aInputResult)
    {
        foreach (ManifestEntry c in this.entries)
        {
            if (c.GetPath() == aInputResult)
            {
                if (c.GetName() == null)
                {
                    return aInputResult;
                }
                else
                {
                    return string.Format(
                        StringTable5.Lookup(-844726440),
                        aInputResult,
                        c.GetName());
                }
            }
        }

        return string.Empty;
    }

    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[] { };
    }

    public ChildNode[] GetGlyphs()
    {
        System.Collections.Generic.List<ChildNode> lOutputs =
            new System.Collections.Generic.List<ChildNode>();

        foreach (ManifestEntry c in this.entries)
        {
            lOutputs.Add(new ChildNode(
                StringTable5.Lookup(-844748956),
                c));
        }

        return lOutputs.ToArray();
    }
}

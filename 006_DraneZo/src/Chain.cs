/*
 * Pairs a TextDirection2 source with an ordered list of xyy entries; Apply hands one binding to
 * each entry in list order, and Head returns the first entry's geyw result, or null when the list
 * is empty.
 */
using System.Collections.Generic;

internal sealed class Chain
{
    public TextDirection2 Source;

    public List<xyy> Entries;

    public Chain()
    {
        this.Entries = new List<xyy>();
    }

    public void Apply(IValueBinding binding)
    {
        foreach (xyy entry in this.Entries)
        {
            entry.geyx(binding);
        }
    }

    public IValueBinding Head()
    {
        if (this.Entries.Count == 0)
        {
            return null;
        }

        return this.Entries[0].geyw();
    }
}

/// <summary>
/// Keeps a label and an optional ordered list of TypedValue entries. It can compare two contexts
/// field by field and deep-copy one into another. It creates the entry list on first use and finds
/// an entry's position by its agoa key.
/// </summary>
internal sealed class ExportContext5
{
    internal string Label;

    internal System.Collections.Generic.List<TypedValue> Entries;

    internal ExportContext5()
    {
    }

    internal ExportContext5(string c)
    {
        this.Label = c;
    }

    /// <summary>
    /// Returns true only when the labels match and the entries are both null, or have equal counts
    /// with agoa, Text and agob matching pair by pair in the same order.
    /// </summary>
    internal bool IsSameAs(ExportContext5 c)
    {
        if (this.Label != c.Label)
        {
            return false;
        }

        if (this.Entries == null)
        {
            return c.Entries == null;
        }

        if (c.Entries == null)
        {
            return false;
        }

        if (this.Entries.Count != c.Entries.Count)
        {
            return false;
        }

        for (int i = 0; i < this.Entries.Count; i++)
        {
            TypedValue first = this.Entries[i];
            TypedValue second = c.Entries[i];
            if (first.agoa != second.agoa || first.Text != second.Text || first.agob != second.agob)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Each entry is rebuilt as a new TypedValue, so later edits to either list don't reach the
    /// other. When the source has no entries, this instance keeps its current list.
    /// </summary>
    internal void CopyFrom(ExportContext5 c, Aspose.Cells.CopyOptions _)
    {
        this.Label = c.Label;

        if (c.Entries != null)
        {
            this.Entries = new System.Collections.Generic.List<TypedValue>();
            foreach (TypedValue item in c.Entries)
            {
                this.Entries.Add(new TypedValue(item.Text, item.agoa, item.agob));
            }
        }
    }

    internal bool IsDirty()
    {
        return false;
    }

    /// <summary>
    /// Callers that add entries go through here, so they never see a null list.
    /// </summary>
    internal System.Collections.Generic.List<TypedValue> EnsureEntries()
    {
        if (this.Entries == null)
        {
            this.Entries = new System.Collections.Generic.List<TypedValue>();
        }

        return this.Entries;
    }

    /// <summary>
    /// Searches the list in order and returns the first index whose agoa equals c, or -1. Entries
    /// must not be null.
    /// </summary>
    internal int IndexOfColumn(ColumnKey c)
    {
        for (int i = 0; i < this.Entries.Count; i++)
        {
            if (this.Entries[i].agoa == c)
            {
                return i;
            }
        }

        return -1;
    }
}

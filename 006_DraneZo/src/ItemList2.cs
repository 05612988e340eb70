/*
 * Keeps an ordered list of DocumentInfoStrings records and exposes them through IStringTable2,
 * either by index or by name. Callers add records with AddItem and then call Build, which trims
 * the list's spare capacity and returns this same instance. The items list is public and stays
 * mutable, so AddItem or Clear calls made after Build still change what readers see.
 */
using System.Collections.Generic;

internal sealed class ItemList2 : IStringTable2
{
    public ItemList2()
    {
    }

    public int GetCount()
    {
        return this.items.Count;
    }

    public string GetName(int index)
    {
        return this.items[index].Name;
    }

    public string GetValue(int index)
    {
        return this.items[index].Value;
    }

    public string GetDescription(int index)
    {
        return this.items[index].Description;
    }

    public string GetLabel(int index)
    {
        return this.items[index].Label;
    }

    /// <summary>
    /// Scans the list in insertion order and returns the label of the first record whose name
    /// matches. Matching uses string.Equals, so it is case-sensitive. Returns null when no record
    /// matches. Every stored Name must be non-null, because Equals is called on it.
    /// </summary>
    public string GetLabel(string name)
    {
        foreach (DocumentInfoStrings item in this.items)
        {
            if (item.Name.Equals(name))
            {
                return item.Label;
            }
        }
        return null;
    }

    public IStringTable2 Build()
    {
        this.items.TrimExcess();
        return this;
    }

    public void AddItem(string description, string value, string name, string category, string label)
    {
        DocumentInfoStrings item = default(DocumentInfoStrings);
        item.Description = description;
        item.Value = value;
        item.Name = name;
        item.Label = label;
        item.Category = category;
        this.items.Add(item);
    }

    public void Clear()
    {
        this.items.Clear();
    }

    public List<DocumentInfoStrings> items = new List<DocumentInfoStrings>();
}

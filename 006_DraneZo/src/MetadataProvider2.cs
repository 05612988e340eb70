/*
 * Stores a label, a description and a source string and turns them into descriptor entries;
 * BuildLinkEntries always returns an empty array.
 */
using System.Collections.Generic;

internal sealed class MetadataProvider2 : IResources
{
    private string label;
    private string description;
    private string source;

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetSource()
    {
        return source;
    }

    public void SetSource(string value)
    {
        source = value;
    }

    /// <summary>
    /// Always returns exactly two entries, first either a description entry or a label entry, then
    /// a source entry. The description entry carries a creator and a category, while the label
    /// entry has an empty category. A null description and an empty one both take the label branch,
    /// and a null label is passed through unchanged.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> entries = new List<ItemDescriptor2>();
        if (description != null && description.Length > 0)
        {
            ItemDescriptor2 entry = new ItemDescriptor2(StringDecoder2.GetString(1580718051), description);
            entry.Creator(StringDecoder2.GetString(1580718074));
            entry.Category(StringDecoder2.GetString(1580717644));
            entries.Add(entry);
        }
        else
        {
            ItemDescriptor2 entry = new ItemDescriptor2(StringDecoder2.GetString(1580717636), label);
            entry.Category(string.Empty);
            entries.Add(entry);
        }
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580717662), StringDecoder2.GetString(1580717654), source, string.Empty));
        return entries.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}

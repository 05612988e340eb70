/*
 * Holds a list of strings plus a resource manager and writes them as one dictionary object. The
 * object holds a name entry, the item count, the items and a nested resource dictionary, after
 * which the resource manager writes its own objects.
 */
using System;
internal sealed class ListSection : SectionNode
{
    private readonly PdfResourceManager resources;
    private readonly StringListWriter items;
    internal ListSection(BlockContext context) : base(context)
    {
        items = new StringListWriter();
        resources = new PdfResourceManager(context);
    }

    internal void AddItem(string item)
    {
        items.Add(item);
    }

    internal string GetItem(int index)
    {
        return (string)items[index];
    }

    public override void Write(StringTableWriter writer)
    {
        // Registers this object with the writer before opening its dictionary. Resources are
        // referenced inside it, but their full objects are written only after WriteEnd closes the
        // section.
        writer.AddEntry(this);
        writer.BeginDictionary();
        writer.WriteName(StringTable.GetString2(-231352829), StringTable.GetString2(-231353341));
        writer.WriteEntry(StringTable.GetString2(-231358031), items.Count);
        writer.WriteEntry(StringTable.GetString2(-231342123));
        items.WriteTo(writer);
        writer.WriteEntry(StringTable.GetString2(-231356129));
        writer.BeginDictionary();
        resources.WriteResources(writer);
        writer.EndDictionary();
        writer.EndDictionary();
        writer.WriteEnd();
        resources.WriteAllResources(writer);
    }

    internal int ItemCount()
    {
        return items.Count;
    }

    public PdfResourceManager GetChildWriter()
    {
        return resources;
    }
}

/*
 * Collects character-set names and writes them as a dictionary. It also owns a `FontCache7` built
 * on the same context. Passing id 0 to the base means each table takes the next id from the
 * context.
 */
using System;

internal sealed class NameTable6 : IndexedItem6
{
    private readonly FontCache7 cache;

    private readonly StringListWriter names;

    internal NameTable6(GenerationContext st)
        : base(st, 0)
    {
        names = new StringListWriter();
        cache = new FontCache7(st);
    }

    internal void AddName(string cs)
    {
        names.Add(cs);
    }

    /// <summary>
    /// Writes the entry, then the application name, the name count, the name list and a nested
    /// content-root dictionary filled by the cache. Only after the trailer does it write the
    /// cache's own entries, so those entries follow this object rather than nesting inside it.
    /// </summary>
    public override void Write(ContentWriter3 writer)
    {
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        writer.WriteNamedString("applicationName", "Topaz Showcase");
        writer.WriteNamedInt("numberOfCharSets", names.Count);
        writer.WriteRaw("charSets");
        names.WriteItems(writer);
        writer.WriteRaw("contentRootLocation");
        writer.WriteDictionaryStart();
        cache.WriteAll(writer);
        writer.WriteDictionaryEnd();
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
        cache.WriteEntries(writer);
    }

    internal int GetNameCount()
    {
        return names.Count;
    }

    public FontCache7 GetGenerator()
    {
        return cache;
    }
}

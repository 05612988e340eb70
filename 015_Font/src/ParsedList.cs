/*
 * Reads a list of 16-bit offsets at the stored position and loads one T per offset, each at that
 * position plus its offset. The items are kept in read order for indexed access.
 */
using System.Collections.Generic;
using Aspose.Font;

internal sealed class ParsedList<T> : GlyphTableBase where T : TableBase, new()
{
    private List<T> items;

    internal ParsedList(long offset)
        : base(offset)
    {
        items = new List<T>();
    }

    public int Count()
    {
        return items.Count;
    }

    public T this[int index]
    {
        get
        {
            return items[index];
        }
    }

    public T[] ToArray()
    {
        return items.ToArray();
    }

    internal override void ReadFrom(BinaryFontReader reader)
    {
        reader.SeekTo(version);
        List<ushort> list = ReadUShortList(reader);
        for (int i = 0; i < list.Count; i++)
        {
            T t = new T();
            try
            {
                // Offsets are relative to the list start, so a list at 100 with an entry of 20
                // loads from 120.
                t.Load((long)version + (long)((ulong)list[i]), reader);
            }
            catch (global::System.Exception ex)
            {
                if (FontEnvironment.Current.Strictness != FontEnvironment.ParsingStrictness.Tolerant)
                {
                    throw ExceptionFactory.CreateException(typeof(FontParseException), MessageFormatter.erw(ErrorCatalog.iuj, new object[]
                    {
                        ex.Message
                    }));
                }
            }
            // In Tolerant mode a failed item is still added, so the count matches the offset list.
            // In any other mode the failure becomes a FontParseException carrying only the
            // original message.
            items.Add(t);
        }
    }
}

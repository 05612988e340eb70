/*
 * Holds a list of kob entries and stores them as one length-prefixed block. Write serializes each
 * entry into memory, rejecting a repeated id with ShortCodeException 80. It then writes the length
 * followed by the buffer, so a rejected id leaves the target stream untouched. Read loads one
 * block and parses entries until the block is used up, rejecting a repeated id with code 47.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordSequence
{
    private readonly IList<kob> items;

    public RecordSequence(IList<kob> list)
    {
        if (list == null) throw new ArgumentNullException(StringTable.xjd(-301649272));
        items = list;
    }

    public IList<kob> GetItems()
    {
        return items;
    }

    public void Write(Stream stream)
    {
        var memoryStream = new MemoryStream();
        short[] existIds = BinaryHelper3.bhlo;
        foreach (var entry in GetItems())
        {
            // The id is checked before the entry is written, and null signals a repeat.
            existIds = AddUniqueId(existIds, entry.bzpj());
            if (existIds == null)
                throw new ShortCodeException((short)80);
            entry.bzpi(memoryStream);
        }
        int length = Convert.ToInt32(memoryStream.Length);
        BinaryHelper3.bhlv(length);
        BinaryHelper3.bhlv(length, stream);
        memoryStream.WriteTo(stream);
    }

    public static RecordSequence Read(Stream stream)
    {
        var memoryStream = new MemoryStream(BinaryHelper3.bhlv(stream, 1), false);
        short[] existIds = BinaryHelper3.bhlo;
        var entries = new List<kob>();
        // Parsing stops exactly at the end of the block, so entries never read past it.
        while (memoryStream.Position < memoryStream.Length)
        {
            kob entry = kob.bzpj(memoryStream);
            existIds = AddUniqueId(existIds, entry.bzpj());
            if (existIds == null)
                throw new ShortCodeException((short)47);
            entries.Add(entry);
        }
        return new RecordSequence(entries);
    }

    private static short[] AddUniqueId(short[] existIds, short id)
    {
        // Null means the id is already present; otherwise the extended array from acrp is
        // returned.
        if (ArrayCopier.acro(existIds, id))
            return null;
        return ArrayCopier.acrp(existIds, id);
    }
}

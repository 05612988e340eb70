/*
 * Packs named items of a compound container into one stream and unpacks them again. The layout is
 * an 8-byte header holding a directory's offset and length, then the item bytes, then the
 * directory. The directory is an entry count followed by one record per item: offset, length, a
 * 16-bit number, name length, a flag byte, four zero bytes, the UTF-16 name and two zero bytes.
 * WriteEntries builds this layout and stores it in place of the items it packed, and ReadEntries
 * puts each item back into the context's collection. Every block passes through options.aoor with
 * a number both sides agree on: 0 for header and directory, and the entry's own number for its
 * data.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class EmbeddedStreamStore
{
    public EmbeddedStreamStore()
    {
    }

    #region Public Read-Write Methods

    internal static void ReadEntries(System.IO.Stream stream, EncryptionContext context, CustomOptions options)
    {
        byte[] buffer = new byte[8];

        // Offset and Length in bytes - Global Data
        stream.Read(buffer, 0, 8);
        buffer = options.aoor(buffer, 0);
        int position = BitConverter.ToInt32(buffer, 0);
        int length = BitConverter.ToInt32(buffer, 4);

        // The directory must lie wholly inside the stream before a buffer of its length is
        // allocated, so a bad header fails with InvalidDataException.
        if (!IsRangeInStream(stream, position, length))
        {
            throw new InvalidDataException();
        }

        // Items
        buffer = new byte[length];
        stream.Seek(position, System.IO.SeekOrigin.Begin);
        stream.Read(buffer, 0, buffer.Length);
        buffer = options.aoor(buffer, 0);

        dic[] entries = null;
        position = 0;

        // Global Data
        int entryCount = BitConverter.ToInt32(buffer, position);
        position += 4;

        // Each entry takes at least 18 bytes of the global data.
        if (entryCount < 0 || entryCount > (buffer.Length - position) / 18)
        {
            throw new InvalidDataException();
        }

        // With the 18-byte minimum (4+4+2+1+1+4+2 for an empty name), a 40-byte directory leaves
        // 36 bytes after the count, so at most 2 entries pass the check above.
        entries = new dic[entryCount];

        for (int index = 0; index < entryCount; index++)
        {
            dic entry = new dic();

            entry.allq = System.BitConverter.ToInt32(buffer, position);
            entry.allr = System.BitConverter.ToInt32(buffer, position + 4);
            position += 8;
            entry.alls = System.BitConverter.ToInt16(buffer, position);
            position += 2;

            int nameLength = buffer[position];
            position += 1;

            // Checks that the flag byte, the four skipped bytes, the name at two bytes per
            // character and the two pad bytes fit. nameLength comes from one byte, so it is at
            // most 255, and the long cast keeps the sum from overflowing.
            if ((long)position + 1 + 4 + nameLength * 2 + 2 > buffer.Length)
            {
                throw new InvalidDataException();
            }

            // Only bit 0 is read: set means the item was written from a plain stream, clear means
            // from a storage.
            entry.allt = (buffer[position] & 1) != 0;
            position += 1;

            position += 4;

            entry.allu = System.Text.Encoding.Unicode.GetString(buffer, position, nameLength * 2);
            position += nameLength * 2 + 2;

            entries[index] = entry;
        }

        // Read Item Data
        if (entries != null)
        {
            for (int index = 0; index < entries.Length; index++)
            {
                dic entry = (dic)entries[index];
                if (!IsRangeInStream(stream, entry.allq, entry.allr))
                {
                    throw new InvalidDataException();
                }
                stream.Seek(entry.allq, System.IO.SeekOrigin.Begin);

                buffer = new byte[entry.allr];
                stream.Read(buffer, 0, buffer.Length);
                // The data goes through aoor with the same entry number WriteEntries used for it.
                buffer = options.aoor(buffer, (uint)entry.alls);

                if (entry.allt == true)
                {
                    // Is Property Set
                    System.IO.MemoryStream memoryStream;
                    memoryStream = Aspose.Cells.CellsHelper.CustomImplementationFactory.CreateMemoryStream(buffer.Length);
                    memoryStream.Write(buffer, 0, buffer.Length);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    context.udu().anyf(entry.allu, memoryStream);
                }
                else
                {
                    // Is Document
                    EncryptionContext storage = null;

                    // If the bytes cannot be opened as a storage, any exception is swallowed and
                    // the bytes are kept as a plain MemoryStream under the same name.
                    try
                    {
                        storage = new EncryptionContext((new System.IO.MemoryStream(buffer)));
                    }
                    catch { }

                    if (storage != null)
                    {
                        // Storage
                        context.udu()[entry.allu] = storage.udu();
                    }
                    else
                    {
                        // Stream
                        context.udu()[entry.allu] = new System.IO.MemoryStream(buffer);
                    }
                }
            }
        }
    }

    internal static void WriteEntries(EncryptionContext context, CustomOptions options, bool includeExtra)
    {
        System.IO.MemoryStream globalData;

        System.IO.MemoryStream output = new System.IO.MemoryStream();

        // The 8 zero bytes reserve the header, which is overwritten once the directory's offset
        // and length are known. Until then the same array also supplies each record's four zero
        // bytes and two pad bytes.
        byte[] header = new byte[8];
        output.Write(header, 0, 8);

        ArrayList entries = new System.Collections.ArrayList();

        foreach (string name in context.udu().Keys)
        {
            // Only two exact names and 11-character names starting with one of two prefixes are
            // packed; every other item stays in the collection.
            if (name == StringTable.xjd(-301428386) || name == StringTable.xjd(-301428396))
            {
                AddEntry(output, context, name, entries, options);
            }
            else
            {
                if (name.Length == 11)
                {
                    if (name.StartsWith(StringTable.xjd(-301428415)) || name.StartsWith(StringTable.xjd(-301419375)))
                    {
                        AddEntry(output, context, name, entries, options);
                    }
                }
            }
        }

        // With nothing matching, nothing is written or removed, even when includeExtra is true.
        if (entries.Count == 0)
        {
            return;
        }

        if (includeExtra == true)
        {
            AddEntry(output, context, StringTable.xjd(-301379677), entries, options);
        }

        {
            int globalOffset = (int)output.Position;

            // Copy Global Data
            globalData = new System.IO.MemoryStream();
            globalData.Write(System.BitConverter.GetBytes(entries.Count), 0, 4);

            foreach (dic entry in entries)
            {
                // Each packed name is removed from the collection, so once the packed stream is
                // stored the items exist only inside it.
                context.udu().Remove(entry.allu);

                globalData.Write(System.BitConverter.GetBytes(entry.allq), 0, 4);

                globalData.Write(System.BitConverter.GetBytes(entry.allr), 0, 4);
                globalData.Write(System.BitConverter.GetBytes(entry.alls), 0, 2);
                globalData.WriteByte((byte)entry.allu.Length);

                globalData.WriteByte((byte)(entry.allt == true ? 1 : 0));

                globalData.Write(header, 0, 4);

                globalData.Write(System.Text.Encoding.Unicode.GetBytes(entry.allu), 0, entry.allu.Length * 2);

                // Pad 2 bytes              
                globalData.Write(header, 0, 2);
            }

            int globalLength = (int)globalData.Length;
            byte[] data = globalData.ToArray();
            data = options.aoor(data, 0);

            output.Write(data, 0, data.Length);

            System.Array.Copy(System.BitConverter.GetBytes(globalOffset), 0, header, 0, 4);
            System.Array.Copy(System.BitConverter.GetBytes(globalLength), 0, header, 4, 4);
            // Number 0 here matches what ReadEntries uses before reading the offset and length.
            header = options.aoor(header, 0);
            output.Seek(0, System.IO.SeekOrigin.Begin);
            output.Write(header, 0, 8);
            output.Seek(0, System.IO.SeekOrigin.Begin);
            context.udu().anyf(StringTable.xjd(-301427009), output);
        }
    }

    /// <summary>
    /// With a stream length of 100, offset 90 and count 10 pass, count 11 fails, and any negative
    /// value fails.
    /// </summary>
    private static bool IsRangeInStream(System.IO.Stream stream, long offset, long count)
    {
        return offset >= 0 && count >= 0 && offset <= stream.Length - count;
    }

    private static void AddEntry(System.IO.MemoryStream output, EncryptionContext context, string name, ArrayList entries, CustomOptions options)
    {
        dic entry = new dic();
        entries.Add(entry);
        entry.allu = name;

        // Read after the add, so numbers are 1-based: the first packed item gets 1, the second 2,
        // leaving 0 for header and directory.
        entry.alls = entries.Count;
        entry.allq = (int)output.Position;

        object item = context.udu()[name];

        System.IO.Stream itemStream = null;
        // Storages are serialized through a new EncryptionContext and flagged false; anything else
        // is cast to MemoryStream and flagged true, which tells ReadEntries how to rebuild it.
        if (item is CompoundStorage)
        {
            itemStream = new System.IO.MemoryStream();
            EncryptionContext storage = new EncryptionContext((CompoundStorage)item);
            storage.udr(itemStream);
            itemStream.Seek(0, System.IO.SeekOrigin.Begin);
            entry.allt = false;
        }
        else
        {
            itemStream = (System.IO.MemoryStream)item;
            entry.allt = true;
        }

        byte[] data = StreamUtilities.ReadStreamBytes(itemStream, false);
        data = options.aoor(data, (uint)entry.alls);

        // The stored length is that of the bytes after aoor, which is exactly how many ReadEntries
        // reads back.
        entry.allr = data.Length;
        output.Write(data, 0, data.Length);
    }
    #endregion
}

/*
 * Reads, rewrites and re-serializes a big-endian table of glyph name indices. The constructor
 * reads nine fixed header fields. Only version 0x00020000 goes on to read a count, one 16-bit
 * index per entry and the length-prefixed ASCII names those indices refer to; versions 0x00010000
 * and 0x00030000 stop after the header, and any other version throws. ReassignIndices remaps
 * entries to new positions and compacts the name list, and AppendToBytes writes the fields back in
 * the order they were read.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Represents a versioned table of glyph names.
/// </summary>
internal sealed class VersionedSymbolTable : SerializerBase
{
    internal int FormatVersion;
    internal int Flags;
    internal short MajorVersion;
    internal short MinorVersion;
    internal int MinimumLength;
    internal int MaximumLength;
    internal int AlternateLength;
    internal int RecordOffset;
    internal int RecordSize;
    internal int EntryCount;
    internal int[] EntryIndices;
    internal List<string> EntryNames;

    internal VersionedSymbolTable(ReaderAdapter reader)
    {
        FormatVersion = reader.ReadBigEndianInt32();
        Flags = reader.ReadBigEndianInt32();
        MajorVersion = reader.ReadBigEndianInt16();
        MinorVersion = reader.ReadBigEndianInt16();
        MinimumLength = reader.ReadBigEndianInt32();
        MaximumLength = reader.ReadBigEndianInt32();
        AlternateLength = reader.ReadBigEndianInt32();
        RecordOffset = reader.ReadBigEndianInt32();
        RecordSize = reader.ReadBigEndianInt32();

        switch (FormatVersion)
        {
            case 0x00010000:
            case 0x00030000:
                break;
            case 0x00020000:
                {
                    EntryCount = reader.ReadBigEndianUInt16();
                    EntryIndices = new int[EntryCount];
                    int maxIndex = 0;
                    for (int i = 0; i < EntryIndices.Length; i++)
                    {
                        ushort index = reader.ReadBigEndianUInt16();
                        EntryIndices[i] = index;
                        // Indices above 32767 do not count toward the highest index, so they never
                        // cause names to be read.
                        if (index <= 32767) maxIndex = Math.Max((int)index, maxIndex);
                    }

                    // Stored names start at index 258, so a highest index of 260 reads three
                    // names; when no index reaches 258, the count is clamped to zero.
                    int textLength = maxIndex - 258 + 1;
                    textLength = textLength < 0 ? 0 : textLength;
                    EntryNames = new List<string>(textLength);
                    for (int i = 0; i < textLength; i++)
                    {
                        EntryNames.Add(ReadTextContent(reader));
                    }

                    break;
                }
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580364048));
        }
    }

    internal override void AppendToBytes(BinaryPacker writer)
    {
        writer.WriteInt32(FormatVersion);
        writer.WriteInt32(Flags);
        writer.WriteInt16(MajorVersion);
        writer.WriteInt16(MinorVersion);
        writer.WriteInt32(MinimumLength);
        writer.WriteInt32(MaximumLength);
        writer.WriteInt32(AlternateLength);
        writer.WriteInt32(RecordOffset);
        writer.WriteInt32(RecordSize);
        switch (FormatVersion)
        {
            case 0x00010000:
            case 0x00030000:
                break;
            case 0x00020000:
                {
                    // EntryCount and each index are written as 16-bit values, matching the
                    // unsigned 16-bit reads in the constructor.
                    writer.WriteInt16(EntryCount);

                    foreach (int index in EntryIndices)
                    {
                        writer.WriteInt16(index);
                    }

                    for (int i = 0; i < EntryNames.Count; i++)
                    {
                        WriteTextContent(EntryNames[i], writer);
                    }

                    break;
                }
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580364048));
        }
    }

    internal void ReassignIndices(SortedList<int, int> replacements)
    {
        // The four length and record fields are zeroed for every version before the version is
        // checked, so an unknown version still throws after they are cleared.
        MaximumLength = 0;
        AlternateLength = 0;
        RecordOffset = 0;
        RecordSize = 0;
        switch (FormatVersion)
        {
            case 0x00010000:
            case 0x00030000:
                return;
            case 0x00020000:
                UpdateEntries(replacements);
                return;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580364048));
        }
    }

    /// <summary>
    /// Each key in replacements is an old entry position and its value is the new one; new
    /// positions must lie between 0 and Count-1, because the index array has Count slots.
    /// </summary>
    private void UpdateEntries(SortedList<int, int> replacements)
    {
        int[] indexValues = new int[replacements.Count];
        List<string> textContentList = new List<string>();
        for (int i = 0; i < replacements.Count; i++)
        {
            int oldPosition = replacements.Keys[i];
            int newPosition = replacements.Values[i];

            int iCode = EntryIndices[oldPosition];

            // Indices below 258 or above 32767 have no stored name and are copied unchanged.
            if (iCode < 258 || iCode > 32767)
            {
                indexValues[newPosition] = (ushort)iCode;
            }
            else
            {
                // Names are appended in ascending order of old position, so the first kept entry
                // with a stored name gets index 258 and the next gets 259. Two entries that shared
                // one name each get their own copy.
                string name = EntryNames[iCode - 258];
                textContentList.Add(name);
                int nameIndex = textContentList.Count - 1;
                indexValues[newPosition] = (ushort)(nameIndex + 258);
            }
        }

        EntryCount = (ushort)replacements.Count;
        EntryIndices = indexValues;
        EntryNames = textContentList;
    }

    private static string ReadTextContent(ReaderAdapter reader)
    {
        int length = reader.ReadByte();
        byte[] bytes = reader.ReadBytes(length);
        return Encoding.ASCII.GetString(bytes);
    }

    private static void WriteTextContent(string s, BinaryPacker writer)
    {
        // The limit is checked on the character count, and the length is written as a single byte,
        // the same prefix ReadTextContent expects.
        if (s.Length > byte.MaxValue)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364229));
        }

        byte[] buf = Encoding.ASCII.GetBytes(s);
        writer.WriteByte((byte)buf.Length);
        writer.WriteBytes(buf, 0, buf.Length);
    }
}

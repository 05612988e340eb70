/*
 * Keeps a table of bitmap font entries indexed from 0 to lastEntry, each a SourceCursor over a
 * BitmapFontReader, and reports problems through the owner's writer. Font files are opened through
 * the primary connection factory and then the secondary one, optionally renamed through a name map
 * that LoadNameMaps reads once. AddEntry appends entries within caps of 150 entries and a combined
 * size of 30000, and TryGetGlyph looks glyphs up in them. SaveState and LoadState write and read
 * the whole table in matching order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System;

internal sealed class FontSubsetWriter2
{
    private readonly ScriptDecompiler decompiler;

    private IConnectionFactory primaryFactory;

    private IConnectionFactory secondaryFactory;

    private Dictionary<string, string> nameMap;

    private int totalSize;

    private int lastEntry;

    /// <summary>
    /// FindFallbackFont tries these suffixes in this order when a label has no mapped name.
    /// </summary>
    private string[] fallbackSuffixes = new string[]
    {
        StringDecoder2.GetString(1580473579),
        StringDecoder2.GetString(1580698067)
    };

    /// <summary>
    /// Keys are expected to run without gaps from 0 to lastEntry, because SaveState reads every
    /// index in that range.
    /// </summary>
    private Dictionary<int, SourceCursor> entries = new Dictionary<int, SourceCursor>();

    internal FontSubsetWriter2(ScriptDecompiler owner, ContextSettings settings)
    {
        decompiler = owner;
        primaryFactory = settings.GetOwner().GetConnectionFactory();
        secondaryFactory = settings.GetSecondaryFont();
        // Slot 0 is seeded with an empty reader and counts 7 toward totalSize, so AddEntry numbers
        // new entries from 1 and SaveState reports the size minus those 7.
        if (decompiler.UsesDefaultFont())
        {
            totalSize = 7;
            lastEntry = 0;
            SourceCursor cursor = new SourceCursor();
            cursor.SetSource(BitmapFontReader.Empty);
            cursor.SetLabel(StringDecoder2.GetString(1579593683));
            cursor.SetText(string.Empty);
            cursor.SetStartIndex(45);
            cursor.SetEndIndex(-1);
            // 'Ā' is U+0100. AddEntry also uses it as the marker when the fill character is itself
            // a real glyph.
            cursor.SetMarker('Ā');
            cursor.SetTableStyle(null);
            entries[lastEntry] = cursor;
        }
    }

    internal void LoadNameMaps()
    {
        // The map is created before any file is opened, so a second call returns at once even when
        // the first call found no main file.
        if (nameMap != null)
        {
            return;
        }
        nameMap = new Dictionary<string, string>();
        StreamEntry entry = primaryFactory.Open(StringDecoder2.GetString(1579593696), false);
        if (entry == null)
        {
            return;
        }
        ReadNameMap(entry.GetStream());
        // Each listed file is read in turn, and because ParseNameMapLine assigns by key, a later
        // file overrides an earlier entry for the same key.
        string[] names = ((ISplitter)(object)primaryFactory).Split(StringDecoder2.GetString(1580278339), StringDecoder2.GetString(1580658821));
        foreach (string name in names)
        {
            entry = primaryFactory.Open(name, true);
            if (entry.GetStream() != null)
            {
                ReadNameMap(entry.GetStream());
            }
        }
        // The secondary factory contributes only when it also implements ISplitter.
        ISplitter splitter = secondaryFactory as ISplitter;
        if (splitter == null)
        {
            return;
        }
        names = splitter.Split(StringDecoder2.GetString(1580278339), null);
        foreach (string name2 in names)
        {
            entry = secondaryFactory.Open(name2, true);
            if (entry.GetStream() != null)
            {
                ReadNameMap(entry.GetStream());
            }
        }
    }

    private void ReadNameMap(Stream stream)
    {
        using (StreamReader streamReader = new StreamReader(stream))
        {
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                ParseNameMapLine(line);
            }
        }
    }

    /// <summary>
    /// The first non-empty space-separated token is the key. Each later token that starts with the
    /// required prefix and contains a dot is a candidate value, and the last accepted one wins. The
    /// extension is taken from the first dot, so for a token like a.b.c it is .b.c. Accepted values
    /// lose any leading '&lt;' and '[' characters, and a line with only a key adds nothing.
    /// </summary>
    private void ParseNameMapLine(string line)
    {
        string text;
        string key = null;
        char[] separators = new char[1]
            {
                ' '
            };
        string[] parts = line.Split(separators, StringSplitOptions.None);
        foreach (string part in parts)
        {
            text = part.Trim();
            if (string.IsNullOrEmpty(text))
            {
                continue;
            }
            if (key == null)
            {
                key = text;
                continue;
            }
            if (!text.StartsWith(StringDecoder2.GetString(1580706448)))
            {
                continue;
            }
            int dotIndex = text.IndexOf('.');
            if (dotIndex >= 0)
            {
                string extension = text.Substring(dotIndex);
                if (!(extension == StringDecoder2.GetString(1579593612)))
                {
                    nameMap[key] = text.TrimStart('<', '[');
                }
            }
        }
    }

    /// <summary>
    /// Tries the mapped name with its extension changed, or a name formatted from the label, on the
    /// primary factory, then tries the secondary factory, passing a stream whose name has a
    /// particular extension through FontConverter. When nothing opens, it writes a message naming
    /// the cursor's text and label and returns an entry with a null stream, so callers must check
    /// GetStream.
    /// </summary>
    internal StreamEntry ResolveFontFile(SourceCursor cursor)
    {
        string mapped = null;
        bool flag = false;
        if (nameMap != null && nameMap.Count > 0)
        {
            flag = nameMap.TryGetValue(cursor.GetLabel(), out mapped);
        }
        StreamEntry entry = primaryFactory.Open(flag ? Path.ChangeExtension(mapped, StringDecoder2.GetString(1580698058)) : string.Format(StringDecoder2.GetString(1580224335), cursor.GetLabel()), true);
        if (entry.GetStream() != null)
        {
            return entry;
        }
        if (secondaryFactory != null)
        {
            // On the secondary factory the mapped name is opened unchanged, while unmapped labels
            // go through the fallback suffixes.
            entry = (flag ? secondaryFactory.Open(mapped, true) : FindFallbackFont(cursor.GetLabel(), entry.GetName()));
        }
        if (entry.GetStream() != null && Path.GetExtension(entry.GetName()) == StringDecoder2.GetString(1579593601))
        {
            entry = new StreamEntry(FontConverter.ProcessFontStream(entry.GetStream()), entry.GetName());
        }
        if (entry.GetStream() != null)
        {
            return entry;
        }
        decompiler.BeginStatement(StringDecoder2.GetString(1580667938));
        if (!string.IsNullOrEmpty(cursor.GetLabel()))
        {
            decompiler.GetWriter().AppendPath(new FilePath(Path.Combine(cursor.GetText(), cursor.GetLabel()), true));
        }
        decompiler.GetWriter().Append(entry != null ? StringDecoder2.GetString(1579593285) : StringDecoder2.GetString(1579593626));
        return new StreamEntry(null, entry.GetName());
    }

    private StreamEntry FindFallbackFont(string label, string defaultName)
    {
        string[] suffixes = fallbackSuffixes;
        StreamEntry entry;
        string suffix;
        for (int i = 0; i < suffixes.Length; i++)
        {
            suffix = suffixes[i];
            entry = secondaryFactory.Open(string.Format(StringDecoder2.GetString(1580364280), label, suffix), true);
            if (entry.GetStream() != null)
            {
                return entry;
            }
        }
        // The default name is the one the primary factory tried, so the resulting entry carries
        // that file name.
        return new StreamEntry(null, defaultName);
    }

    /// <summary>
    /// Returns the new entry's index, or 0 after writing a message when the file cannot be opened
    /// or the table is full. 0 is therefore both the failure result and the index of slot 0.
    /// </summary>
    internal int AddEntry(int index, string name, int offset)
    {
        SourceCursor cursor = new SourceCursor();
        StreamEntry entry = null;
        int result;
        try
        {
            entry = primaryFactory.Open(string.Format(StringDecoder2.GetString(1579593342), name), true);
            if (entry.GetStream() == null && secondaryFactory != null)
            {
                entry = secondaryFactory.Open(string.Format(StringDecoder2.GetString(1579593342), name), true);
            }
            if (entry.GetStream() == null)
            {
                // Thrown here to reach the not-found message in the catch block below.
                throw new EntryOverflowException();
            }
            // Rewinds the stream so the reader starts at its beginning.
            entry.GetStream().Position = 0L;
            cursor.SetSource(new BitmapFontReader(entry.GetStream()));
            int next = lastEntry + 1;
            // The reader's version is counted as its size. For example, with totalSize 29900, a
            // reader reporting 200 gives 30100, which is over 30000, so the entry is refused;
            // reaching entry 150 also refuses it.
            bool full = lastEntry == 150 || totalSize + cursor.GetSource().GetVersion() > 30000;
            if (full)
            {
                WriteEntryHeader(index, name, offset);
                decompiler.GetWriter().Append(StringDecoder2.GetString(1579593228));
                decompiler.AddLine(StringDecoder2.GetString(1579593252), true).AddLine(StringDecoder2.GetString(1579593449), false).AddLine(StringDecoder2.GetString(1579593391), false)
                    .AddLine(StringDecoder2.GetString(1579592016), false);
                decompiler.FinishStatement();
                result = 0;
            }
            else
            {
                cursor.GetSource().Load(offset);
                cursor.SetStartIndex(decompiler.GetCounterSlot50());
                cursor.SetEndIndex(decompiler.GetCounterSlot51());
                cursor.SetMarker(cursor.GetSource().GetFillChar());
                // The marker is the fill character unless that character lies within first..last
                // and has a glyph, in which case 'Ā' is used instead.
                if (cursor.GetSource().GetFillChar() >= cursor.GetSource().GetFirstChar() && cursor.GetSource().GetFillChar() <= cursor.GetSource().GetLastChar() && cursor.GetSource().FindGlyph(cursor.GetSource().GetFillChar()).Exists())
                {
                    cursor.SetMarker('Ā');
                }
                cursor.SetLabel(name);
                cursor.SetText(string.Empty);
                cursor.SetTableStyle(null);
                totalSize += cursor.GetSource().GetVersion();
                lastEntry = next;
                result = next;
                entries[next] = cursor;
            }
        }
        catch (EntryOverflowException)
        {
            WriteEntryHeader(index, name, offset);
            // The message text depends on whether a stream had been opened before the exception.
            decompiler.GetWriter().Append((entry.GetStream() != null) ? StringDecoder2.GetString(1579592130) : StringDecoder2.GetString(1579591955));
            decompiler.AddLine(StringDecoder2.GetString(1579592183), true).AddLine(StringDecoder2.GetString(1579592126), false).AddLine(StringDecoder2.GetString(1579591791), false)
                .AddLine(StringDecoder2.GetString(1579591700), false)
                .AddLine(StringDecoder2.GetString(1579591875), false);
            decompiler.FinishStatement();
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Writes the index and the name, then the offset. A non-negative offset goes between two fixed
    /// strings, -1000 writes nothing, and any other negative writes its magnitude, so -12 writes
    /// 12.
    /// </summary>
    private void WriteEntryHeader(int index, string name, int offset)
    {
        decompiler.BeginStatement(StringDecoder2.GetString(1580667938)).AppendIndex(index).AppendChar('=');
        if (!string.IsNullOrEmpty(name))
        {
            decompiler.GetWriter().AppendPath(new FilePath(name, true));
        }
        if (offset >= 0)
        {
            decompiler.GetWriter().Append(StringDecoder2.GetString(1580706712)).AppendOffset(offset).Append(StringDecoder2.GetString(1580709982));
        }
        else if (offset != -1000)
        {
            decompiler.GetWriter().Append(StringDecoder2.GetString(1579591811)).AppendNumber(-offset);
        }
    }

    internal int GetEntryCount()
    {
        return lastEntry;
    }

    /// <summary>
    /// Uses the dictionary indexer, so an absent index throws KeyNotFoundException.
    /// </summary>
    internal SourceCursor GetEntry(int index)
    {
        return entries[index];
    }

    /// <summary>
    /// Does nothing while counter slot 36 is zero or less. When tracing and slot 36 exceeds 1, slot
    /// 30 is set to 1 for this message and restored afterward. The label shown comes from the
    /// owner's formatter entry, not from this table.
    /// </summary>
    internal void WriteMissingGlyph(int index, char character)
    {
        if (decompiler.GetCounterSlot36() <= 0)
        {
            return;
        }
        int saved = 0;
        if (decompiler.IsTracing())
        {
            saved = decompiler.GetCounterSlot30();
            if (decompiler.GetCounterSlot36() > 1)
            {
                decompiler.SetCounterSlot30(1);
            }
        }
        decompiler.BeginIndent();
        decompiler.GetWriter().AppendIndented(StringDecoder2.GetString(1579591824)).Append(character).Append(StringDecoder2.GetString(1579592526))
            .AppendQuoted(decompiler.GetFormatter().GetEntry(index).GetLabel())
            .AppendChar('!');
        decompiler.EndIndent(false);
        if (decompiler.IsTracing())
        {
            decompiler.SetCounterSlot30(saved);
        }
    }

    internal CharCodeNode TryGetGlyph(int index, char character)
    {
        SourceCursor cursor = entries[index];
        // A character counts as present only inside the reader's first..last range and with an
        // existing glyph. Otherwise a message may be written and null is returned.
        if (cursor.GetSource().GetLastChar() >= character && cursor.GetSource().GetFirstChar() <= character && cursor.GetSource().FindGlyph(character).Exists())
        {
            return new CharCodeNode(index, character);
        }
        WriteMissingGlyph(index, character);
        return null;
    }

    /// <summary>
    /// Writes totalSize and lastEntry, then the glyph tables of every entry, then every entry's
    /// header fields. LoadState reads them back in exactly this order, so both methods must change
    /// together. Alongside, it lists each entry and a size summary on the owner's writer.
    /// </summary>
    internal void SaveState(BinaryRecordWriter writer)
    {
        writer.WriteInt32(totalSize);
        writer.WriteInt32(lastEntry);
        for (int i = 0; i <= lastEntry; i++)
        {
            entries[i].GetSource().WriteGlyphs(writer);
            entries[i].GetSource().WriteWidthMap(writer);
            entries[i].GetSource().WriteHeightMap(writer);
            entries[i].GetSource().WriteDepthMap(writer);
            entries[i].GetSource().WriteOffsetMap(writer);
            entries[i].GetSource().WriteEntries(writer);
            entries[i].GetSource().WriteCodes(writer);
            entries[i].GetSource().WriteBlocks(writer);
            entries[i].GetSource().WriteLevelValues(writer);
        }
        for (int j = 0; j <= lastEntry; j++)
        {
            writer.WriteInt32(entries[j].GetSource().GetTimestamp());
            writer.WriteInt32(entries[j].GetSource().GetRate());
            writer.WriteInt32(entries[j].GetSource().GetRawRate());
            writer.WriteInt32(entries[j].GetSource().GetLevelCount());
            writer.WriteInt32(entries[j].GetStartIndex());
            writer.WriteInt32(entries[j].GetEndIndex());
            writer.WriteString(entries[j].GetLabel(), true);
            writer.WriteString(entries[j].GetText(), true);
            writer.WriteUInt32(entries[j].GetSource().GetFirstChar());
            writer.WriteUInt32(entries[j].GetSource().GetLastChar());
            writer.WriteSegment(entries[j].GetTableStyle());
            writer.WriteCount16(entries[j].GetSource().GetFillIndex());
            writer.WriteCount16(entries[j].GetSource().GetFillChar());
            writer.WriteCount16(entries[j].GetMarker());
            decompiler.GetWriter().AppendIndented(StringDecoder2.GetString(1579592542)).AppendName(decompiler.GetEntryName(j))
                .AppendChar('=')
                .AppendPath(new FilePath(entries[j].GetText() + entries[j].GetLabel(), true));
            if (entries[j].GetSourceStart() != entries[j].GetSourceEnd())
            {
                decompiler.GetWriter().Append(StringDecoder2.GetString(1580706712)).AppendOffset(entries[j].GetSourceStart())
                    .Append(StringDecoder2.GetString(1580709982));
            }
        }
        decompiler.GetWriter().NewLine().AppendNumber(totalSize - 7).Append(StringDecoder2.GetString(1579592530))
            .AppendNumber(lastEntry)
            .Append(StringDecoder2.GetString(1579592563));
        // Adds a plural 's' unless exactly one entry is reported.
        if (lastEntry != 1)
        {
            decompiler.GetWriter().AppendChar('s');
        }
    }

    /// <summary>
    /// These limits match AddEntry's caps of 30000 total size and 150 entries. Dictionary.Add
    /// throws on an existing index, so this expects a table that has no entries yet.
    /// </summary>
    internal void LoadState(ResourceReader2 reader)
    {
        totalSize = reader.ReadNamedIntInRange(7, 30000, StringDecoder2.GetString(1579592473));
        lastEntry = reader.ReadNamedIntInRange(0, 150, StringDecoder2.GetString(1579592485));
        for (int i = 0; i <= lastEntry; i++)
        {
            SourceCursor cursor = new SourceCursor();
            entries.Add(i, cursor);
            cursor.SetSource(new BitmapFontReader(false));
            cursor.GetSource().ReadGlyphs(reader);
            cursor.GetSource().ReadWidthMap(reader);
            cursor.GetSource().ReadHeightMap(reader);
            cursor.GetSource().ReadDepthMap(reader);
            cursor.GetSource().ReadOffsetMap(reader);
            cursor.GetSource().ReadEntries(reader);
            cursor.GetSource().ReadCodes(reader);
            cursor.GetSource().ReadBlockTable(reader);
            cursor.GetSource().ReadLevelValues(reader);
        }
        for (int j = 0; j <= lastEntry; j++)
        {
            // Headers are read in a second pass, after all glyph tables, to match SaveState's
            // layout.
            entries[j].GetSource().ReadHeader(reader, entries[j]);
        }
    }

    internal int MeasureShortfall(int index, byte character)
    {
        BitmapFontReader reference = BitmapFontReader.Empty;
        int scale = 0;
        if (ReferenceEquals(reference, BitmapFontReader.Empty) || scale <= 0)
        {
            return 0;
        }
        int difference = reference.GetWidth(character) - entries[index].GetSource().GetWidth(character);
        if (difference <= 0)
        {
            return 0;
        }
        bool flag = false;
        return FixedPointMath.MultiplyDivideRounded(difference, scale, 1000, ref flag);
    }

    internal int MeasureExcess(int index, byte character)
    {
        BitmapFontReader reference = BitmapFontReader.Empty;
        int scale = 0;
        if (ReferenceEquals(reference, BitmapFontReader.Empty) || scale <= 0)
        {
            return 0;
        }
        int difference = entries[index].GetSource().GetWidth(character) - reference.GetWidth(character);
        if (difference <= 0)
        {
            return 0;
        }
        bool flag = false;
        return FixedPointMath.MultiplyDivideRounded(difference, scale, 1000, ref flag);
    }
}

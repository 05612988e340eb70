/*
 * Collects a named entry's raw chunks, joins them and parses a header that picks either an indexed
 * buffer or a keyed item list plus the handler that fills it. The result is stored as a TextRun2
 * under the entry name. Packets are then decoded by ProcessPacket into a pending slot or settings
 * record, which FlushFrame appends to the current target. Calls are expected as BeginEntry,
 * LoadDecoder per chunk, ParseEntry, then ProcessPacket followed by FlushFrame. PropertyParser3
 * reads a number and reference from a prefixed, brace-delimited name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

#region ChunkAssembler

internal sealed class ChunkAssembler : StreamSession
{
    private String name;
    private int size;
    private IDictionary<String, TextRun2> attachments
        = new Dictionary<String, TextRun2>();
    /// <summary>
    /// Chunks of the current entry in arrival order; replaced by each BeginEntry.
    /// </summary>
    private IList<byte[]> bytes;
    /// <summary>
    /// Last settings record that was not a 65535 continuation; passed to the handler and enabled
    /// when a continuation arrives.
    /// </summary>
    private BlockBase previousRecord;

    public ChunkAssembler(IGraphicsContext3 context) : base(context)
    {
    }

    public void BeginEntry(String name, int size)
    {
        this.name = name;
        this.size = size;
        this.bytes = new List<byte[]>();
    }

    internal override void LoadDecoder(byte[] data)
    {
        bytes.Add(data);
    }

    public void ParseEntry()
    {
        if (bytes.Count != 0)
        {
            // Header: a skipped byte, a palette byte, a big-endian 16-bit profile id, a mode byte,
            // a skipped byte, then a big-endian 16-bit item count.
            ReaderAdapter reader = new ReaderAdapter(new MemoryStream(JoinChunks()));
            reader.ReadByte();
            ChunkWriter writer = null;
            String s;
            TextRun2 run;
            NodeKind9 palette = (NodeKind9)reader.ReadByte();
            Address address = EnumCodeMap.FindProfileById(reader.ReadBigEndianUInt16());
            ChannelMode mode = CodeConverter.FromCode(reader.ReadByte() & 0xFF);
            reader.ReadByte();
            int count = reader.ReadBigEndianUInt16();
            if (mode == ChannelMode.Indexed)
            {
                TileDescriptor tile = new TileDescriptor(MarkerKind.Tile);
                tile.SetPalette(palette);
                tile.SetLookup(address);
                IndexedBuffer buffer = new IndexedBuffer(tile, name, count);
                Handler = new RecordSerializer();
                Current = buffer;
                writer = tile;
            }
            else if (mode == ChannelMode.Keyed)
            {
                PacketState state = new PacketState(MarkerKind.Setting);
                state.SetLookup(address);
                KeyedItemList2 list = new KeyedItemList2(state, name, count);
                Handler = new RecordTranscoder();
                Current = list;
                writer = state;
            }
            else
            {
                throw new NotSupportedException(StringDecoder2.GetString(1581188798));
            }
            // Two-byte tags go to the handler until the pair 0xFF 0xFF, decoded the same way, is
            // read.
            s = Encoding.Default.GetString(reader.ReadBytes(2));
            String fs = Encoding.Default.GetString(new byte[] { 0xFF, 0xFF });
            while (fs != s)
            {
                Handler.WriteText(reader, writer, s);
                byte[] buffer = reader.ReadBytes(2);
                s = Encoding.Default.GetString(buffer);
            }
            // Without a current target the entry falls back to a run in the editor's default font.
            if (Current == null)
            {
                run = new TextRun2(Owner.GetFontState().CreateFont(EditorDefaults.FontFamily, EditorDefaults.FontSize, EditorDefaults.DefaultFontStyle));
            }
            else
            {
                run = new TextRun2(Current);
            }
            // Dictionary.Add throws if the name is already stored.
            attachments.Add(name, run);
        }
        // State is cleared even when no chunks arrived.
        Current = null;
        size = -1;
        name = null;
    }

    /// <summary>
    /// An unknown key or null run leaves Current unchanged.
    /// </summary>
    public void SelectEntry(String key)
    {
        TextRun2 run;
        if (attachments.TryGetValue(key, out run) && run != null)
        {
            Current = run.GetTextSourceNode();
        }
    }

    internal override void ProcessPacket(byte[] data)
    {
        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(data));
        int marker = reader.ReadByte();
        // A slot marker is handled only with an indexed buffer current; otherwise the packet falls
        // through to the setting check.
        if (marker == TokenTables.GetCount(MarkerKind.Slot))
        {
            if (Current is IndexedBuffer)
            {
                SlotState slot = new SlotState(MarkerKind.Slot);
                slot.SetIndex(Channel);
                // Channel 100 is stored as slot index 255.
                if (slot.GetIndex() == 100)
                {
                    slot.SetIndex(255);
                }
                Handler.WriteObjectPair(reader, slot, null);
                Pending = slot;
                return;
            }
        }
        if (marker == TokenTables.GetCount(MarkerKind.Setting) && Current is KeyedItemList2)
        {
            SettingsRecord3 record = new SettingsRecord3(MarkerKind.Setting);
            // Channel 65535 after an earlier record is a continuation: the earlier record is
            // enabled, and the new one is filled against it but never becomes pending or previous.
            if (Channel == 65535 && previousRecord != null)
            {
                ((SettingsRecord3)previousRecord).SetEnabled(true);
            }
            else
            {
                Pending = record;
            }
            record.SetIndex(Channel);
            Handler.WriteObjectPair(reader, record, previousRecord);
            if (Channel != 65535 || previousRecord == null)
            {
                previousRecord = record;
            }
        }
        else
        {
            // Any other marker, or a setting marker without a keyed list, throws with the marker
            // value appended.
            throw new NotSupportedException(StringDecoder2.GetString(1581187339) + marker.ToString());
        }
    }

    /// <summary>
    /// Commits what ProcessPacket left pending; a settings record first sets Channel to its index
    /// and marks the target prepared. Pending is always cleared.
    /// </summary>
    public void FlushFrame()
    {
        if (Pending is SlotState)
        {
            ((IndexedBuffer)Current).Append((SlotState)Pending, Channel);
        }
        else if (Pending != null)
        {
            Channel = ((SettingsRecord3)Pending).GetIndex();
            if (!Current.IsPrepared())
            {
                Current.SetPrepared(true);
            }
            ((KeyedItemList2)Current).Append((SettingsRecord3)Pending, Channel);
        }
        Pending = null;
    }

    public TextRun2 FindEntry(String key)
    {
        if (!attachments.ContainsKey(key))
        {
            return null;
        }
        return attachments[key];
    }

    public void AddEntry(String key, TextRun2 run)
    {
        attachments.Add(key, run);
    }

    public void RemoveEntry(String key)
    {
        attachments.Remove(key);
    }

    public String GetKey()
    {
        return name;
    }

    internal void SetKey(String value)
    {
        name = value;
    }

    /// <summary>
    /// Returns the size given to BeginEntry, or -1 after ParseEntry.
    /// </summary>
    public int GetIndex()
    {
        return size;
    }

    internal void SetIndex(int value)
    {
        size = value;
    }

    public IList<byte[]> GetChunks()
    {
        return bytes;
    }

    internal void SetChunks(IList<byte[]> value)
    {
        bytes = value;
    }

    /// <summary>
    /// Two passes: sum the lengths, then copy chunks in order; chunks of 3 and 5 bytes give 8
    /// bytes, no chunks an empty array.
    /// </summary>
    protected internal byte[] JoinChunks()
    {
        int s = (int)0;
        foreach (byte[] bs in bytes)
        {
            s += bs.Length;
        }
        byte[] n = new byte[s];
        int p;
        p = (int)0;
        foreach (byte[] bs in bytes)
        {
            Array.Copy(bs, 0, n, p, bs.Length);
            p += bs.Length;
        }
        return n;
    }
}
#endregion

#region PropertyParser3

internal sealed class PropertyParser3 : LocalizedParser
{
    public override bool CanParse(String name)
    {
        return name.StartsWith(StringDecoder2.GetString(1579451308));
    }

    /// <summary>
    /// After dropping 9 characters, a remainder such as {12.5}{x} splits on braces, empties are
    /// removed, and 12.5 is parsed; float.Parse throws on a non-number. Text from the second brace
    /// on is registered as a reference, and the returned result stays null.
    /// </summary>
    public override ParseResult Parse(String name)
    {
        name = name.Substring(9).Trim();
        char[] chars = new char[] { '{', '}' };

        ParseResult result = null;
        float value = float.Parse(LayoutUtils.RemoveEmptyStrings(name.Split(chars))[0].Trim());
        Context.SetValue(value, true);
        int index = LayoutUtils.IndexOfNthDelimiter(name, LayoutUtils.DelimiterPair.Braces, 2);
        RegisterReference(LayoutUtils.TrimAfterMarker(name.Substring(index)));
        return result;
    }

    internal override void SetFilters(Dictionary<String, LocalizedParser> filters)
    {
        // Dictionary.Add throws if this prefix is already registered.
        filters.Add(StringDecoder2.GetString(1579451308), this);
    }
}
#endregion

/// <summary>
/// Holds a character-to-glyph mapping as ranges in the OpenType cmap format 12 layout, where each
/// range maps a run of consecutive codes to consecutive glyph ids. Entries come either from a
/// sorted code-to-glyph map in the constructor or from binary input in Apply. Serialize writes them
/// out again, MapId looks a code up, and GetIds expands every range into its codes.
/// </summary>
internal sealed class RangeMapTable : CmapTable3 {
    private RangeMapTable.RangeEntry[] entries;
    private uint language;
    internal RangeMapTable(boz source) : base(source.GetPrimaryId(), source.GetSecondaryId(), source.GetOwner()) {
        BuildEntries(source);
    }
    internal override void Apply(BinaryInput input) {
        uint tableLength = input.faom();
        language = input.faom();
        uint count = input.faom();
        // The header takes 16 bytes and each group 12, so count is capped at what the declared
        // length can hold. A length of 40 allows at most 2 groups, and a length of 16 or less
        // allows none.
        uint maxCount = tableLength > 16u ? (tableLength - 16u) / 12u : 0u;
        if (count > maxCount) {
            count = maxCount;
        }
        entries = new RangeMapTable.RangeEntry[(int)count];
        for (int i = 0; i < entries.Length; i++) {
            entries[i] = new RangeMapTable.RangeEntry();
            entries[i].StartCode = input.faom();
            entries[i].EndCode = input.faom();
            entries[i].StartGlyphId = input.faom();
        }
        base.Apply(input);
    }
    internal override void Serialize(out byte[] data, out uint length) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            using (BinaryStreamWriter writer = new BinaryStreamWriter(stream, true)) {
                // Writes format 12, a reserved zero and a zero length placeholder. Once the groups
                // are written, the real length is written over byte 4; two groups, for example,
                // give 16 + 12 × 2 = 40.
                writer.WriteUInt16(12);
                writer.WriteUInt16(0);
                writer.WriteUInt32Value(0u);
                writer.WriteUInt32Value(language);
                writer.WriteUInt32Value((uint)entries.Length);
                for (int i = 0; i < entries.Length; i++) {
                    writer.WriteUInt32Value(entries[i].StartCode);
                    writer.WriteUInt32Value(entries[i].EndCode);
                    writer.WriteUInt32Value(entries[i].StartGlyphId);
                }
                length = (uint)stream.Position;
                writer.SetPosition(4L);
                writer.WriteUInt32Value(length);
            }
            stream.Close();
            data = stream.ToArray();
        }
    }
    public override uint MapId(uint code) {
        // Entries are scanned in order, and a code inside a range maps by its offset: a range
        // 65–70 starting at glyph 10 maps 67 to 12. The scan stops once the code is below a
        // range's start, which relies on ascending order. An unmapped code returns glyph 0.
        for (int i = 0; i < entries.Length; i++) {
            if (code >= entries[i].StartCode && code <= entries[i].EndCode) {
                return entries[i].StartGlyphId + code - entries[i].StartCode;
            }
            if (code < entries[i].EndCode && code < entries[i].StartCode) {
                break;
            }
        }
        return 0u;
    }
    public override System.Collections.Generic.List<uint> GetIds() {
        System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
        for (int i = 0; i < entries.Length; i++) {
            RangeMapTable.RangeEntry entry = entries[i];
            uint end = entry.EndCode;
            for (uint code = entry.StartCode; code <= end; code++) {
                ids.Add(code);
            }
        }
        return ids;
    }
    private void BuildEntries(boz source) {
        language = 0u;
        RangeMapTable.RangeEntry current;
        System.Collections.Generic.SortedList<uint, uint> mapping = source.arer();
        System.Collections.Generic.List<RangeMapTable.RangeEntry> list = new System.Collections.Generic.List<RangeMapTable.RangeEntry>();
        bool startNew = true;
        current = new RangeMapTable.RangeEntry();
        // Keys arrive in ascending order. A range stays open while the next code exists and maps
        // to the next glyph; otherwise it ends at this code. For {65→3, 66→4, 67→9}, code 66
        // expects glyph 5 for 67 but finds 9, giving 65–66 from glyph 3 and 67–67 from glyph 9.
        foreach (uint code in mapping.Keys) {
            if (startNew) {
                startNew = false;
                list.Add(new RangeMapTable.RangeEntry());
                current = list[list.Count - 1];
                current.StartCode = code;
                current.StartGlyphId = mapping[code];
            }
            uint nextGlyph = current.StartGlyphId + (code - current.StartCode) + 1u;
            if (!mapping.ContainsKey(code + 1u) || mapping[code + 1u] != nextGlyph) {
                current.EndCode = code;
                startNew = true;
            }
        }
        entries = list.ToArray();
    }
    private sealed class RangeEntry {
        public uint StartCode;
        public uint EndCode;
        public uint StartGlyphId;
    }
}

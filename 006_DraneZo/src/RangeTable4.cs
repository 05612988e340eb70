/*
 * Builds a sorted map from 16-bit codes to indices by registering two read handlers with the base
 * dispatcher. The first reads a list of codes and maps each code to its position in the list; the
 * second reads ranges and maps each code in a range to consecutive values. HasEntry and
 * GetEntryCount query that map, and Lookup2 passes straight through to the base Lookup.
 */
using System.Linq;
using System.Collections.Generic;

internal sealed class RangeTable4 : MessageDispatcherBase {
    internal RangeTable4(long first, long second) : base(first, second) {
        RegisterHandlers();
    }

    internal RangeTable4(long first) : base(first) {
        RegisterHandlers();
    }

    internal int GetSize() {
        var self = this;
        int result = self.MessageKind;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetTypeName() {
        var text = StringDecoder2.GetString(1580478530);
        return text;
    }

    public bool HasEntry(int code) {
        var self = this;
        System.Collections.Generic.SortedDictionary<int, int> map = self.IndexMap;
        int key = code;
        bool found = map.ContainsKey(key);
        return found;
    }

    public int Lookup2(int code) {
        int cp = code;
        return Lookup(cp);
    }

    public int GetEntryCount() {
        var self = this;
        int result = self.IndexMap.Keys.Count;
        return result;
    }

    private void RegisterHandlers() {
        SetPrimaryHandler(ReadSingleEntries);
        SetSecondaryHandler(reader => {
                {
                    int count = reader.ReadUInt16();
                    for (var i = 0; i < count; ++i) {
                        int CID = reader.ReadUInt16();
                        int lastCID = reader.ReadUInt16();
                        int GID = reader.ReadUInt16();
                        // The range end is inclusive: codes 10 to 12 with start value 5 map to 5,
                        // 6 and 7; an end below the start adds nothing.
                        for (var j = CID; j < lastCID + 1; ++j) {
                            AddUnique(j, GID + j - CID);
                        }
                    }
                }
            });
    }

    private void ReadSingleEntries(BinaryStreamReader reader) {
        int num = reader.ReadUInt16();
        int i = 0;
        while (i < num) {
            ushort cid = reader.ReadUInt16();
            // Each code maps to its zero-based position, so codes 40, 7 and 90 map to 0, 1 and 2.
            AddUnique(cid, i);
            i++;
        }
    }
}

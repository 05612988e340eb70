/*
 * Holds a pair of 16-bit identifiers and a reference to an owning CmapSubtable, and defines
 * virtual hooks for reading, writing, mapping and editing id entries that do nothing here. Apply,
 * Load, Update, Remove and Reset are empty, Serialize yields an empty array with length 0, MapId
 * returns 0 and GetIds returns a new empty list. The identifier pair decides how one char is
 * turned into bytes.
 */
using System;
using System.Text;

internal class CmapTable3 {
    private ushort primaryId;
    private ushort secondaryId;
    private CmapSubtable owner;

    internal CmapTable3(CmapSubtable owner) {
        this.owner = owner;
    }

    internal CmapTable3(ushort primaryId, ushort secondaryId, CmapSubtable owner) : this(owner) {
        this.primaryId = primaryId;
        this.secondaryId = secondaryId;
    }

    internal CmapSubtable GetOwner() {
        return this.owner;
    }

    public ushort GetPrimaryId() {
        return this.primaryId;
    }

    internal void SetPrimaryId(ushort value) {
        this.primaryId = value;
    }

    public ushort GetSecondaryId() {
        return this.secondaryId;
    }

    internal void SetSecondaryId(ushort value) {
        this.secondaryId = value;
    }

    virtual internal void Apply(BinaryInput input) {
    }

    virtual internal void Serialize(out byte[] data, out uint length) {
        data = new byte[0];
        length = 0u;
    }

    /// <summary>
    /// Returns false only for primaryId 3 with secondaryId 4; every other pair, including 0/0 left
    /// by the owner-only constructor, returns true.
    /// </summary>
    internal bool NeedsConversion() {
        if (this.primaryId == 3) {
            return !(this.secondaryId == 4);
        }

        return true;
    }

    /// <summary>
    /// For the 3/4 pair the char is taken as UTF-16 and converted to the encoding named by a
    /// string-table entry; otherwise the result is the char's two bytes as a short, in the
    /// machine's byte order.
    /// </summary>
    internal byte[] EncodeChar(char value) {
        if (this.primaryId == 3 && this.secondaryId == 4) {
            Encoding encoding = Encoding.GetEncoding(StringTable5.Lookup(-844782267));
            return Encoding.Convert(Encoding.Unicode, encoding, Encoding.Unicode.GetBytes(new char[]{ value }));
        }

        return System.BitConverter.GetBytes((short)value);
    }

    virtual internal void Update(uint id, uint value) {
    }

    virtual internal void Remove(uint id) {
    }

    virtual public uint MapId(uint id) {
        return 0u;
    }

    virtual public System.Collections.Generic.List<uint> GetIds() {
        return new System.Collections.Generic.List<uint>();
    }

    virtual internal void Reset() {
    }

    virtual internal void Load(CmapSubtable.PacketSection section) {
    }
}

/// <summary>
/// Holds one entry record: a flag byte, a name, and several ex references and arrays, all exposed
/// through plain getters and setters. GetRecordType reports type code 3 for this kind of record.
/// </summary>
internal sealed class EntryRecord : EntryBase {
    byte flags;
    ex primaryEntry;
    string name;
    ex[] childEntries;
    ex[] secondaryEntries;
    ex lastEntry;

    public EntryRecord() {
    }

    public byte GetFlags() {
        return flags;
    }

    public void SetFlags(byte value) {
        flags = value;
    }

    /// <summary>
    /// Tests bit 0 of the flag byte. For example, flags 3 makes both this and HasSecondFlag true,
    /// while flags 2 makes only HasSecondFlag true.
    /// </summary>
    public bool HasFirstFlag() {
        return (GetFlags() & 1) != 0;
    }

    public bool HasSecondFlag() {
        return (GetFlags() & 2) != 0;
    }

    public ex GetPrimaryEntry() {
        return primaryEntry;
    }

    public void SetPrimaryEntry(ex value) {
        primaryEntry = value;
    }

    public string GetName() {
        return name;
    }

    public void SetName(string value) {
        name = value;
    }

    public ex[] GetChildEntries() {
        return childEntries;
    }

    /// <summary>
    /// Arrays are stored and returned by reference, so a caller that changes one after setting it
    /// also changes this record.
    /// </summary>
    public void SetChildEntries(ex[] value) {
        childEntries = value;
    }

    public ex[] GetSecondaryEntries() {
        return secondaryEntries;
    }

    public void SetSecondaryEntries(ex[] value) {
        secondaryEntries = value;
    }

    public ex GetLastEntry() {
        return lastEntry;
    }

    public void SetLastEntry(ex value) {
        lastEntry = value;
    }

    public override byte GetRecordType() {
        return (byte)3;
    }
}

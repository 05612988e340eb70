/*
 * Holds one archive entry's flag byte, name and several PropertyBag references: a primary, a
 * tertiary, and children and secondary arrays that start as empty arrays rather than null.
 * IsDirectory reads bit 0 of the flags and IsLink reads bit 1.
 */
using System.Runtime.CompilerServices;

internal sealed class ArchiveEntryInfo : ItemBase {
    /// <summary>
    /// Both bit tests read this byte, so a value of 3 reports the entry as both a directory and a
    /// link, and 0 as neither.
    /// </summary>
    private byte flags;
    private PropertyBag primary;
    private string name;
    private PropertyBag tertiary;
    private PropertyBag[] children = new PropertyBag[0];
    private PropertyBag[] secondary = new PropertyBag[0];
    public ArchiveEntryInfo() : base() {
    }
    public byte GetFlags() {
        return this.flags;
    }
    public void SetFlags(byte value) {
        this.flags = value;
    }
    public bool IsDirectory() {
        return (this.GetFlags() & 1) != 0;
    }
    public bool IsLink() {
        return (this.GetFlags() & 2) != 0;
    }
    public PropertyBag GetPrimary() {
        return this.primary;
    }
    public void SetPrimary(PropertyBag value) {
        this.primary = value;
    }
    public string GetName() {
        return this.name;
    }
    public void SetName(string value) {
        this.name = value;
    }
    public PropertyBag[] GetChildren() {
        return this.children;
    }
    public void SetChildren(PropertyBag[] value) {
        this.children = value;
    }
    public PropertyBag[] GetSecondary() {
        return this.secondary;
    }
    public void SetSecondary(PropertyBag[] value) {
        this.secondary = value;
    }
    public PropertyBag GetTertiary() {
        return this.tertiary;
    }
    public void SetTertiary(PropertyBag value) {
        this.tertiary = value;
    }
    /// <summary>
    /// Overrides the base member and returns 0 for every instance of this type.
    /// </summary>
    [SpecialName]
    public override byte ajo() {
        return 0;
    }
}

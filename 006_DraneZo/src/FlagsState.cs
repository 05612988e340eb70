/*
 * Stores five boolean flags and serializes them as a single byte, one bit each, through the
 * ReadContent and WriteContent overrides of BinaryRecord10.
 */
using System.IO;

internal sealed class FlagsState : BinaryRecord10
{
    private bool _isVisible;
    private bool _isEnabled;
    private bool _isLocked;
    private bool _isSelected;
    private bool _isDirty;

    internal bool GetIsVisible() {
        return _isVisible; 
    }
    internal void SetIsVisible(bool value) {
        _isVisible = value; 
    }

    internal bool GetIsEnabled() {
        return _isEnabled; 
    }
    internal void SetIsEnabled(bool value) {
        _isEnabled = value; 
    }

    internal bool GetIsLocked() {
        return _isLocked; 
    }
    internal void SetIsLocked(bool value) {
        _isLocked = value; 
    }

    internal bool GetIsSelected() {
        return _isSelected; 
    }
    internal void SetIsSelected(bool value) {
        _isSelected = value; 
    }

    internal bool GetIsDirty() {
        return _isDirty; 
    }
    internal void SetIsDirty(bool value) {
        _isDirty = value; 
    }

    protected override void ReadContent(BinaryReader br)
    {
        // Bits 0x01 through 0x10 map to visible, enabled, locked, selected and dirty, and the top
        // three bits are ignored. For example 0x25 sets only visible and locked, because 0x20 has
        // no flag.
        byte field = br.ReadByte();

        _isVisible = ((field & 0x01) == 0x01);
        _isEnabled = ((field & 0x02) == 0x02);
        _isLocked = ((field & 0x04) == 0x04);
        _isSelected = ((field & 0x08) == 0x08);
        _isDirty = ((field & 0x10) == 0x10);
    }

    protected override void WriteContent(BinaryWriter bw)
    {
        // Unused high bits are written as zero, so a read followed by a write drops any bits above
        // 0x10.
        byte field = (byte)((_isVisible ? 0x01 : 0x00) | (_isEnabled ? 0x02 : 0x00) | (_isLocked ? 0x04 : 0x00) |
            (_isSelected ? 0x08 : 0x00) | (_isDirty ? 0x10 : 0x00));
        bw.Write(field);
    }
}

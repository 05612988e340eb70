/// <summary>
/// Wraps a 16-bit value, exposing its five lowest bits as booleans and its upper eight bits as a
/// byte; e.g. 0x1203 has bits 0 and 1 set and a high byte of 0x12.
/// </summary>
internal sealed class PackedFlags
{
    private ushort value;
    public PackedFlags(ushort flags) { value = flags; }
    public ushort GetValue() { return value; }
    public bool IsBit0Set() { return (value & 0x1) != 0; }
    public bool IsBit1Set() { return (value & 0x2) != 0; }
    public bool IsBit2Set() { return (value & 0x4) != 0; }
    public bool IsBit3Set() { return (value & 0x8) != 0; }
    public bool IsBit4Set() { return (value & 0x10) != 0; }
    public byte GetHighByte() { return (byte)(value >> 8); }
}

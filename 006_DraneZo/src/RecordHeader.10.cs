/// <summary>
/// Plain struct with 16-bit width and height fields and 32-bit flags, eight bytes of fields in all.
/// </summary>
internal struct RecordHeader {
	public ushort Width;
	public ushort Height;
	public uint Flags;
}

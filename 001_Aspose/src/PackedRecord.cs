/// <summary>
/// Plain value holder for an int Offset and two short fields, Size and Extra, which the constructor
/// sets together.
/// </summary>
internal struct PackedRecord
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int Offset;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal short Size;
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal short Extra;
	internal PackedRecord(int offset, short size, short extra)
	{
		Offset = offset;
		Size = size;
		Extra = extra;
	}
}

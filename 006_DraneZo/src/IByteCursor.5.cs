/// <summary>
/// Cursor that reads or writes its current byte and can be cloned into another IByteCursor.
/// </summary>
internal interface IByteCursor
{
	byte GetByte();
	void SetByte(byte value);
	IByteCursor Clone();
}

/// <summary>
/// Record with syh set to 24 whose syg payload holds the operand's string, sized at two bytes per
/// character plus four, so "ab" gets 8 bytes.
/// </summary>
internal sealed class ConnectionKeyBuffer : RecordBase
{
	internal ConnectionKeyBuffer(Operand2 operand)
	{
		syh = 24;
		int size = 0;
		string text = operand.GetStringValue();
		size += text.Length * 2 + 4;
		syg = new byte[size];
		int offset = 0;
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
	}
}

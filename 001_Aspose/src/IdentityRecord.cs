/// <summary>
/// Builds a record of type 0x085B from three strings of a DataModelConnection, written in the order
/// avxj, avxk, avxl after four leading bytes.
/// </summary>
internal sealed class IdentityRecord : RecordBase
{
	internal IdentityRecord(DataModelConnection handler) 
    {
		this.syh = 0x085B;
		// The 16 covers the four skipped leading bytes, which stay zero, plus 4 bytes for each of
		// the three strings.
		int length = 16
			+ handler.avxl.Length * 2
			+ handler.avxk.Length * 2
			+ handler.avxj.Length * 2;
		int offset = 4;
		this.syg = new byte[length];
		offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, handler.avxj);
		offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, handler.avxk);
		offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, handler.avxl);
	}
}

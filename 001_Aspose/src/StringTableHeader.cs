/// <summary>
/// Builds record 128 with a 48-byte body holding four StringTable strings written back to back from
/// offset 16; the second and third are the same entry.
/// </summary>
internal sealed class StringTableHeader : RecordBase {
	internal StringTableHeader() {
		RecordType = 128;
		Data = new byte[48];
		int offset = 16;
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, StringTable.GetString(-301090152));
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, StringTable.GetString(-301293011));
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, StringTable.GetString(-301293011));
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, StringTable.GetString(-301090153));
	}
}

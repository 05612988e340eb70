/// <summary>
/// Builds record 2141 from a ResourceEntry. It puts a flags byte at offset 4, with IsRequired in
/// bit 0 and Kind from bit 1 upward, then writes Name and Value as emptyable strings from offset 6.
/// </summary>
internal sealed class SheetInfoHeader : RecordBase {
	internal SheetInfoHeader(ResourceEntry entry) {
		RecordType = 2141;
		int size = 14 + entry.Value.Length * 2 + entry.Name.Length * 2;
		Data = new byte[size];
		int offset = 4;
		int flags = 0;
		if (entry.IsRequired) {
			flags |= 1;
		}
		flags |= (int)entry.Kind << 1;
		Data[offset] = (byte)flags;
		offset += 2;
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, entry.Name);
		offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, entry.Value);
	}
}

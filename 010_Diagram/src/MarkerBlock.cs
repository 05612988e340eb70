/// <summary>
/// Labelled record with fixed flags
/// </summary>
internal sealed class MarkerBlock : LabeledRecord {

	/// <summary>
	/// Both constructors pass the same label and code, so a record read from bytes matches one
	/// built in memory.
	/// </summary>
	public MarkerBlock(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231420997), 16566) {
	}

	public MarkerBlock() : base(StringTable.GetString2(-231420997), 16566) {
	}

	/// <summary>
	/// The flag byte is fixed and does not depend on the record's content.
	/// </summary>
	protected override byte GetRecordFlags() {
		return 123;
	}
}

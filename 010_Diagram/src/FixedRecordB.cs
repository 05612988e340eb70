/// <summary>
/// Text node record with a fixed opacity code
/// </summary>
internal sealed class FixedRecordB : TextNodeBase {

	/// <summary>
	/// Only the label, code and opacity byte set this apart from other text node records.
	/// </summary>
	public FixedRecordB() : base(0, StringTable.GetString2(-231454312), 16558) {
	}

	protected override byte GetOpacity() {
		return 122;
	}
}

/// <summary>
/// Labelled token with a fixed type code
/// </summary>
internal sealed class TaggedRecord : LabeledIntToken {

	/// <summary>
	/// Only the label and type code set this token apart from others of its kind.
	/// </summary>
	public TaggedRecord() : base(0, StringTable.GetString2(-231434419), 1073741993) {
	}

	protected override byte TypeCode() {
		return 122;
	}
}

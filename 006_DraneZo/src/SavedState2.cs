/// <summary>
/// Stores one ByteBlock2 followed by two bytes: reading skips them and writing emits a zero Int16,
/// keeping both directions the same length.
/// </summary>
internal sealed class SavedState2: BinaryRecord10 {
	internal ByteBlock2 GetState() {
		return state;
	}
	internal void SetState(ByteBlock2 value) {
		state = value;
	}
	
	private ByteBlock2 state = new ByteBlock2();
	protected override void ReadContent(System.IO.BinaryReader reader) {
		GetState().ReadFrom(reader);
		reader.ReadBytes(2);
	}
	protected override void WriteContent(System.IO.BinaryWriter writer) {
		GetState().__nc8fb41e595cffe61f801d7f9(writer);
		BinaryHelper.WriteInt16(writer, 0);
	}
}

using System;

/// <summary>
/// Builds ArgsContext values from a string, a DateTime or raw bytes. Every subfield is a
/// ByteBlockRecord over part 3, and CreateSubfield always covers 0 to 24 whatever the index.
/// </summary>
internal sealed class TextValueType : ArgsContext {
	public TextValueType(string dt) : base(dt) {
	}

	public TextValueType(DateTime dt) : base(dt) {
	}

	internal TextValueType(byte[] data) : base(data) {
	}

	internal override IAppendable CreateSubfield(int index) {
		return new ByteBlockRecord(0, 24, GetPart(3));
	}

	internal override IAppendable CreateSubfieldRange(int index, int open, int close) {
		return new ByteBlockRecord(open, close, GetPart(3));
	}
}

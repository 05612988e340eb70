/// <summary>
/// Exposes the base's byte index as its value; the constructor sets the bit index.
/// </summary>
internal sealed class RangeCounter : EncodedValue {
	internal RangeCounter(byte kind, int bitIndex) : base(kind) {
		SetBitIndex(bitIndex);
	}

	internal int GetValue() {
		int value = GetByteIndex();
		return value;
	}

	internal void SetValue(int value) {
		SetByteIndex(value);
	}
}

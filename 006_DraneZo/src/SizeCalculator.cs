internal sealed partial class SizeCalculator : StreamContainer {
	/// <summary>
	/// Holds the last number that WriteContent read, stored as a double whichever encoding it came
	/// from; GetSize returns it.
	/// </summary>
	private double value;

	/// <summary>
	/// Reads one number from the stream, picking the decoder from the context. Integers are read by
	/// bit count, and reals by fixed-point or float format at 32 or 64 bits. Any other value kind
	/// or real format leaves value unchanged.
	/// </summary>
	public override void WriteContent() {
		if (GetContext().GetValueKind() == ValueKind.Integer) {
			value = BinaryDataReader2.ReadScaledInt(GetStream(), GetContext().GetBitCount());
			return;
		}

		if (GetContext().GetValueKind() == ValueKind.Real) {
			if (RealFormat.Fixed32 == GetContext().GetRealFormat()) {
				value = BinaryDataReader2.ReadFixedPoint(GetStream(), 32);
				return;
			}

			if (RealFormat.Fixed64 == GetContext().GetRealFormat()) {
				value = BinaryDataReader2.ReadFixedPoint(GetStream(), 64);
				return;
			}

			if (RealFormat.Float32 == GetContext().GetRealFormat()) {
				value = BinaryDataReader2.ReadFloat(GetStream(), 32);
				return;
			}

			if (RealFormat.Float64 == GetContext().GetRealFormat()) {
				value = BinaryDataReader2.ReadFloat(GetStream(), 64);
				return;
			}
		}
	}

	/// <summary>
	/// Follows the same choice to give a byte length. For integers it is the bit count divided by
	/// 8, so 24 bits gives 3 and 12 bits gives 1. Any other kind is treated as real: 4 bytes for
	/// the 32-bit formats, otherwise 8.
	/// </summary>
	public override int GetLength() {
		if (GetContext().GetValueKind() == ValueKind.Integer) {
			return GetContext().GetBitCount() / 8;
		}

		RealFormat a = GetContext().GetRealFormat();
		if (a == RealFormat.Fixed32) {
			return GetFixed32Size();
		}

		if (a == RealFormat.Fixed64) {
			return GetFixed64Size();
		}

		if (a == RealFormat.Float32) {
			return GetFloat32Size();
		}

		return GetFloat64Size();
	}
	public double GetSize() {
		return value;
	}

	/// <summary>
	/// Builds a temporary calculator with a null stream only to ask for its length. GetLength reads
	/// the context but never the stream.
	/// </summary>
	public static int CountBytes(ByteSource2 a) {
		System.IO.Stream b = null;
		return new SizeCalculator(b, a, false).GetLength();
	}

	private static int GetFixed32Size() {
		return 4;
	}

	private static int GetFixed64Size() {
		return 8;
	}

	private static int GetFloat32Size() {
		return 4;
	}

	private static int GetFloat64Size() {
		return 8;
	}
}

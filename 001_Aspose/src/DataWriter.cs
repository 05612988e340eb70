/*
 * Holds exactly 56 bytes, copied from an array at an offset or read from a stream, and copies them
 * out on request.
 */
using System;
using System.IO;

internal sealed class DataWriter : FlagOperand {
	/// <summary>
	/// CheckLength runs before the chained constructor, so an array of any other length throws
	/// before anything is copied.
	/// </summary>
	public DataWriter(byte[] bytes) : this(CheckLength(bytes), 0) {
	}

	private readonly byte[] data = new byte[BlockLength];

	public DataWriter(byte[] bytes, int offset) : base(false) {
		Array.Copy(bytes, offset, data, 0, BlockLength);
	}

	public DataWriter(Stream stream) : base(false) {
		// A stream that yields fewer than 56 bytes throws EndOfStreamException.
		if (BlockLength != StreamUtil.ReadFully(stream, data)) {
			throw new EndOfStreamException(StringTable.GetString(-301846296));
		}
	}

	public static readonly int BlockLength = 56;

	public void CopyTo(byte[] target, int offset) {
		Array.Copy(data, 0, target, offset, BlockLength);
	}

	public byte[] ToArray() {
		return ArrayCopier.Clone(data);
	}

	private static byte[] CheckLength(byte[] bytes) {
		if (bytes.Length != BlockLength) {
			throw new ArgumentException(StringTable.GetString(-301850025) + BlockLength.ToString(), StringTable.GetString(-301846467));
		}
		return bytes;
	}
}

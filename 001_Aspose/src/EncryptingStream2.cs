/*
 * Produces keyed output by wrapping a SeededStream built from bitLength, a fixed table string and
 * the caller's customization bytes. Attach copies the key and calls Flush. Flush resets the inner
 * stream and writes the key back in, length-prefixed and zero-padded to a whole block, so writes
 * after Attach or after an output call start from that keyed state. Byte writes throw until Attach
 * has run. DoFinal and ReadBlock first write the requested output length in bits, then read the
 * bytes and Flush; WriteBlock writes a zero length once and then keeps reading without resetting.
 */
using System;
using System.Text;
using System.Data;
using System.Resources;

internal sealed class EncryptingStream2 : AlgorithmSpec, IBlockStream, IByteStream {
	private static readonly byte[] Padding = new byte[100];
	private readonly SeededStream stream;
	private readonly int bitLength;
	private readonly int outputLength;
	private byte[] key;
	private bool initialized;
	private bool encodeLength;

	public EncryptingStream2(int bitLength, byte[] customization) {
		stream = new SeededStream(bitLength, TextCodec2.GetBytes(StringTable.Get(-301806478)), customization);
		this.bitLength = bitLength;
		// Output size in bytes is twice bitLength in bits: 128 gives 32 bytes, 256 gives 64.
		outputLength = bitLength * 2 / 8;
	}
	public string AlgorithmName {
		get {
			return StringTable.Get(-301806478) + stream.ReadText.Substring(6);
		}
	}
	public void ProcessBytes(byte[] input, int offset, int count) {
		if (!initialized) {
			throw new InvalidOperationException(StringTable.Get(-301806481));
		}
		stream.WriteBytes(input, offset, count);
	}
	public int DoFinal(byte[] output, int offset) {
		if (encodeLength) {
			if (!initialized) {
				throw new InvalidOperationException(StringTable.Get(-301806481));
			}
			// The fixed output length goes in as bits, so a 32-byte output writes the encoding of
			// 256.
			byte[] encoded = LengthEncoder.EncodeLengthReversed(Length() * 8L);
			stream.WriteBytes(encoded, 0, encoded.Length);
		}
		int written = stream.ReadBlock(output, offset, Length());
		Flush();
		return written;
	}
	public int ReadBlock(byte[] output, int offset, int count) {
		if (encodeLength) {
			if (!initialized) {
				throw new InvalidOperationException(StringTable.Get(-301806481));
			}
			byte[] encoded = LengthEncoder.EncodeLengthReversed(count * 8L);
			stream.WriteBytes(encoded, 0, encoded.Length);
		}
		int written = stream.ReadBlock(output, offset, count);
		Flush();
		return written;
	}
	public int WriteBlock(byte[] output, int offset, int count) {
		if (encodeLength) {
			if (!initialized) {
				throw new InvalidOperationException(StringTable.Get(-301806481));
			}
			byte[] encoded = LengthEncoder.EncodeLengthReversed(0L);
			stream.WriteBytes(encoded, 0, encoded.Length);
			// Cleared so that later WriteBlock calls keep reading from the same state; only Flush
			// sets it again.
			encodeLength = false;
		}
		return stream.WriteBlock(output, offset, count);
	}
	int IByteStream.Length() {
		return stream.Length();
	}
	public int Position() {
		return outputLength;
	}
	public int Length() {
		return outputLength;
	}
	public void Attach(CipherParameters parameters) {
		ByteBuffer9 buffer = (ByteBuffer9)parameters;
		key = ArrayCopier.Clone(buffer.GetKey());
		// Set before Flush because AbsorbPadded writes through ProcessBytes, which throws while
		// this is false.
		initialized = true;
		Flush();
	}
	public void Flush() {
		stream.Flush();
		if (key != null) {
			if (bitLength == 128) {
				AbsorbPadded(key, 168);
			}
			else {
				AbsorbPadded(key, 136);
			}
		}
		encodeLength = true;
	}
	private void AbsorbPadded(byte[] data, int blockSize) {
		byte[] prefix = LengthEncoder.EncodeLength(blockSize);
		ProcessBytes(prefix, 0, prefix.Length);
		byte[] encoded = EncodeString(data);
		ProcessBytes(encoded, 0, encoded.Length);
		// Pads the prefix and the encoded key to a block multiple. With 2 + 18 = 20 bytes and
		// block 168, 148 zero bytes follow, as 100 then 48. An exact multiple gives blockSize here
		// and adds no padding.
		int remaining = blockSize - (prefix.Length + encoded.Length) % blockSize;
		if (remaining > 0 && remaining != blockSize) {
			for (; remaining > Padding.Length; remaining -= Padding.Length) {
				ProcessBytes(Padding, 0, Padding.Length);
			}
			ProcessBytes(Padding, 0, remaining);
		}
	}
	private static byte[] EncodeString(byte[] data) {
		return ArrayCopier.Concat(LengthEncoder.EncodeLength(data.Length * 8L), data);
	}
	public void ProcessByte(byte input) {
		if (!initialized) {
			throw new InvalidOperationException(StringTable.Get(-301806481));
		}
		stream.WriteByte(input);
	}
	string IByteStream.ReadText {
		get {
			return AlgorithmName;
		}
	}
	void IByteStream.WriteByte(byte input) {
		ProcessByte(input);
	}
	int IByteStream.ReadBytes(byte[] output, int offset) {
		return DoFinal(output, offset);
	}
	void IByteStream.WriteBytes(byte[] input, int offset, int count) {
		ProcessBytes(input, offset, count);
	}
}

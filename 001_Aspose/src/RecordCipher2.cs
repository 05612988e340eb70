/*
 * Builds and checks fixed-length hash chains over byte records. A digest is split into small
 * digits, a checksum of those digits is appended, and each digit decides how far one chain is
 * hashed. EncryptBlocks runs every chain through all maxStep iterations. WrapSecret runs each
 * chain digit-many iterations. RecoverPlaintext continues each chain from its digit up to maxStep,
 * feeds the chain ends into one output stream, and VerifySignature checks that result against the
 * builder's DigestBytes. Every chain step reuses one buffer whose fixed offsets hold the chain
 * index, the iteration counter and the running value.
 */
using System;

internal static class RecordCipher2
{
	private static ushort PublicKeyDomain = 32896;
	private static int ChainIndexOffset = 20;
	private static int ValueOffset = 23;
	private static int IterationOffset = 22;
	internal static int ShiftAdjust = -3;
	internal static int KeyLength = 32;
	internal static ushort MessageDomain = 33153;

	public static int ExtractBits(byte[] data, int index, int width)
	{
		int byteIndex;
		int perByte;
		int shift;
		int mask;
		// Reads digit number index of the given bit width, taking the digits of each byte from its
		// high bits down. For width 4 and index 2: byteIndex 1, perByte 2, shift 4*(~2 & 1) = 4,
		// giving the high nibble of byte 1; index 3 gives shift 0, the low nibble. width must
		// divide 8.
		byteIndex = index * width / 8;
		perByte = 8 / width;
		shift = width * (~index & perByte - 1);
		mask = (1 << width) - 1;
		return data[byteIndex] >> shift & mask;
	}

	public static int CountSetBits(byte[] data, int length, AlgorithmId algorithm)
	{
		int sum;
		int step;
		int max;
		int k;
		sum = 0;
		step = algorithm.GetStep();
		// The result is the sum of (max - digit) over every digit in the first length bytes,
		// shifted left by the level. With width 4 and the byte 0x3A, the digits are 3 and 10, so
		// the sum is 12 + 5 = 17; a level of 4 turns that into 272.
		max = (1 << step) - 1;
		for (k = 0; k < length * 8 / algorithm.GetStep(); k++)
		{
			sum = sum + max - ExtractBits(data, k, algorithm.GetStep());
		}
		return sum << algorithm.GetLevel();
	}

	public static DecryptorBuilder BuildEnvelope(BinaryRecord2 record)
	{
		var signature = EncryptBlocks(record.asna(), record.asnd(), record.asnb(), record.asne());
		return new DecryptorBuilder(record.asna(), record.asnd(), record.asnb(), signature);
	}

	internal static byte[] EncryptBlocks(AlgorithmId algorithm, byte[] identifier, int index, byte[] seed)
	{
		byte[] buffer;
		ushort block;
		IByteStream output = BigEndianWriters.CreateWriter(algorithm);
		int step;
		IByteStream digest;
		byte[] prefix = HashBuilder.aujl().aujl(identifier).aujl(index).aujm((int)PublicKeyDomain).aujm(0, 22).aujm();
		output.WriteBytes(prefix, 0, prefix.Length);
		digest = BigEndianWriters.CreateWriter(algorithm);
		buffer = HashBuilder.aujl().aujl(identifier).aujl(index).aujm(0, 23 + digest.Position()).aujm();
		PacketWrapper wrapper = new PacketWrapper(identifier, seed, BigEndianWriters.CreateWriter(algorithm));
		wrapper.SetSequenceNumber(index);
		wrapper.SetCounter(0);
		int count;
		byte[] result;
		PacketWrapper generator = wrapper;
		count = (int)algorithm.GetLimit();
		int width = algorithm.GetWidth();
		int maxStep = (1 << (int)algorithm.GetStep()) - 1;
		for (block = 0; block < count; block++)
		{
			// The flag is true for every block except the last. The payload is written into buffer
			// at ValueOffset and becomes the start of this chain.
			generator.EncryptPayload(block < count - 1, buffer, ValueOffset);
			ByteConverter2.bujj((int)block, buffer, ChainIndexOffset);
			for (step = 0; step < maxStep; step++)
			{
				// Each iteration stores the counter at IterationOffset, hashes the whole buffer
				// and writes the digest back over the value, so every step chains on the one
				// before it.
				buffer[IterationOffset] = (byte)step;
				digest.WriteBytes(buffer, 0, buffer.Length);
				digest.ReadBytes(buffer, ValueOffset);
			}
			// Only width bytes of each finished chain reach output; the result is whatever output
			// holds once every block has been written.
			output.WriteBytes(buffer, ValueOffset, width);
		}
		result = new byte[output.Position()];
		output.ReadBytes(result, 0);
		return result;
	}

	public static KeyBlob3 UnwrapSecret(FormatPreset preset, BinaryRecord2 record, byte[][] keys, byte[] message, bool raw)
	{
		// Two extra bytes leave room for the checksum that WrapSecret appends after width digest
		// bytes. In the raw branch, width must therefore not exceed KeyLength.
		byte[] digestValue = new byte[KeyLength + 2];
		Decryptor decryptor;
		byte[] seed;
		if (!raw)
		{
			decryptor = record.asmy(preset, keys);
			BigEndianWriters.WriteBytesRange(message, 0, message.Length, decryptor);
			seed = decryptor.bgtf();
			digestValue = decryptor.bgtg();
		}
		else
		{
			// In raw mode the message itself is used as the digest and the seed stays zero-filled.
			int width = record.asna().GetWidth();
			seed = new byte[width];
			System.Array.Copy(message, 0, digestValue, 0, width);
		}
		return WrapSecret(record, digestValue, seed);
	}

	public static KeyBlob3 WrapSecret(BinaryRecord2 record, byte[] digestValue, byte[] seed)
	{
		int width;
		ushort block;
		AlgorithmId algorithm = record.asna();
		width = algorithm.GetWidth();
		byte[] buffer;
		int step;
		int count = (int)algorithm.GetLimit();
		byte[] output;
		IByteStream digest;
		PacketWrapper generator;
		int checksum;
		int bits = (int)algorithm.GetStep();
		output = new byte[count * width];
		digest = BigEndianWriters.CreateWriter(algorithm);
		generator = record.asnc();
		// The checksum is stored big-endian right after the digest: 272 (0x0110) becomes the bytes
		// 0x01 and 0x10. Digits read past width therefore come from these checksum bytes.
		checksum = CountSetBits(digestValue, width, algorithm);
		digestValue[width] = (byte)(checksum >> 8);
		digestValue[width + 1] = (byte)checksum;
		buffer = HashBuilder.aujl().aujl(record.asnd()).aujl(record.asnb()).aujm(0, ValueOffset + width).aujm();
		generator.SetCounter(0);
		for (block = 0; block < count; block++)
		{
			ByteConverter2.bujj((int)block, buffer, ChainIndexOffset);
			generator.EncryptPayload(block < count - 1, buffer, ValueOffset);
			{
				// The digit for this block sets how many hash steps the chain gets; a digit of 0
				// leaves the payload from EncryptPayload unchanged.
				int steps = ExtractBits(digestValue, (int)block, bits);
				for (step = 0; step < steps; step++)
				{
					buffer[IterationOffset] = (byte)step;
					digest.WriteBytes(buffer, 0, ValueOffset + width);
					digest.ReadBytes(buffer, ValueOffset);
				}
			}
			// Chains are laid out block after block, so block b fills bytes b*width up to
			// (b+1)*width of the output.
			Array.Copy(buffer, ValueOffset, output, width * block, width);
		}
		return new KeyBlob3(algorithm, seed, output);
	}

	public static bool VerifySignature(DecryptorBuilder builder, KeyBlob3 blob, byte[] message, bool strict)
	{
		// The blob and the builder must share an algorithm header; otherwise an
		// EvaluationException2 is thrown before any hashing takes place.
		if (!blob.GetHeader().Equals(builder.GetHeader()))
		{
			throw new EvaluationException2(StringTable.xjd(-301614836));
		}
		return ArrayCopier.acro(Decrypt(builder, blob, message), builder.DigestBytes());
	}

	public static byte[] Decrypt(DecryptorBuilder builder, KeyBlob3 blob, byte[] message)
	{
		Decryptor decryptor = builder.CreateRecord(blob);
		BigEndianWriters.WriteBytes(message, decryptor);
		return RecoverPlaintext(decryptor);
	}

	public static byte[] RecoverPlaintext(Decryptor decryptor)
	{
		DecryptorBuilder builder = decryptor.bgtj();
		int width;
		AlgorithmId algorithm = builder.GetHeader();
		byte[] buffer;
		ushort block;
		IByteStream output;
		byte[] digestValue;
		int step;
		object source = decryptor.bgtl();
		EncodedDataBlock encoded = source as EncodedDataBlock;
		KeyBlob3 blob;
		// The decryptor source is either an EncodedDataBlock that wraps the blob or the blob
		// itself; any other type fails the cast.
		if (encoded != null)
		{
			blob = encoded.GetHeader();
		}
		else
		{
			blob = (KeyBlob3)source;
		}
		width = algorithm.GetWidth();
		int bits = (int)algorithm.GetStep();
		int checksum;
		byte[] salt;
		int counter;
		IByteStream digest;
		byte[] result;
		int count = (int)algorithm.GetLimit();
		digestValue = decryptor.bgtg();
		// The checksum is appended the same way as in WrapSecret, so the digits read here line up
		// with the ones used when the chains were advanced.
		checksum = CountSetBits(digestValue, width, algorithm);
		digestValue[width] = (byte)(checksum >> 8);
		digestValue[width + 1] = (byte)checksum;
		salt = builder.SaltBytes();
		counter = builder.GetCount();
		output = BigEndianWriters.CreateWriter(algorithm);
		// Salt, counter and PublicKeyDomain go into the output stream first, so the final result
		// depends on them as well as on the chain ends.
		BigEndianWriters.WriteBytes(salt, output);
		BigEndianWriters.WriteInt32(counter, output);
		BigEndianWriters.WriteInt16((short)PublicKeyDomain, output);
		buffer = HashBuilder.aujl().aujl(salt).aujl(counter).aujm(0, ValueOffset + width).aujm();
		int maxStep = (1 << bits) - 1;
		byte[] chains = blob.DataArray();
		digest = BigEndianWriters.CreateWriter(algorithm);
		for (block = 0; block < count; block++)
		{
			ByteConverter2.bujj((int)block, buffer, ChainIndexOffset);
			for (int k = 0; k < width; k++)
				buffer[ValueOffset + k] = chains[(int)block * width + k];
			// Each chain resumes at its digit and stops at maxStep, the same bound that
			// EncryptBlocks runs every chain to.
			for (step = ExtractBits(digestValue, (int)block, bits); step < maxStep; step++)
			{
				buffer[IterationOffset] = (byte)step;
				digest.WriteBytes(buffer, 0, ValueOffset + width);
				digest.ReadBytes(buffer, ValueOffset);
			}
			output.WriteBytes(buffer, ValueOffset, width);
		}
		// Only the first width bytes of the output stream are read into the returned array.
		result = new byte[width];
		output.ReadBytes(result, 0);
		return result;
	}
}

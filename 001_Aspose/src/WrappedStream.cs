/*
 * Adapts a CipherBase3 to the PositionMath contract by running every byte through the cipher.
 * Output is as long as its input, and the size conversions return their argument unchanged. A null
 * cipher is rejected at construction.
 */
using System;

internal sealed class WrappedStream : PositionMath
{
	private readonly CipherBase3 cipher;

	public WrappedStream(CipherBase3 cipher)
	{
		if (cipher == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301826033));
		}
		this.cipher = cipher;
	}

	public override string ReadLabel()
	{
		return cipher.AlgorithmName();
	}

	public override void WriteLabel(bool forEncryption, CipherParameters parameters)
	{
		cipher.Init(forEncryption, KeyConverter2.Convert(parameters));
	}

	public override int GetPosition()
	{
		return 0;
	}

	public override int EncodeInt(int value)
	{
		return value;
	}

	public override int DecodeInt(int value)
	{
		return value;
	}

	public override byte[] EncodeByte(byte input)
	{
		byte[] result = new byte[1];
		result[0] = cipher.ProcessByte(input);
		return result;
	}

	public override int WriteByte(byte input, byte[] output, int offset)
	{
		// Throws when offset is at or past the end of output, before any byte is processed.
		if (offset >= output.Length)
		{
			throw new ProcessingBaseException(StringTable.GetString(-301823028));
		}
		output[offset] = cipher.ProcessByte(input);
		return 1;
	}

	public override byte[] EncodeBytes(byte[] input, int offset, int length)
	{
		// An empty request returns null here, while DecodeBytes returns an empty array for the
		// same input.
		if (length < 1)
		{
			return null;
		}
		byte[] result = new byte[length];
		cipher.ProcessBytes(input, offset, length, result, 0);
		return result;
	}

	public override int EncodeBlock(byte[] input, int offset, int length, byte[] output, int outputOffset)
	{
		if (length < 1)
		{
			return 0;
		}
		cipher.ProcessBytes(input, offset, length, output, outputOffset);
		return length;
	}

	public override byte[] Finish()
	{
		cipher.Flush();
		// Flushes the cipher and returns an empty array every time.
		return Array.Empty<byte>();
	}

	public override byte[] DecodeBytes(byte[] input, int offset, int length)
	{
		if (length < 1)
		{
			return Array.Empty<byte>();
		}
		byte[] result = new byte[length];
		cipher.ProcessBytes(input, offset, length, result, 0);
		// Unlike EncodeBytes, each decode call flushes the cipher after processing.
		cipher.Flush();
		return result;
	}

	public override void Close()
	{
		cipher.Flush();
	}
}

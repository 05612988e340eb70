/*
 * Holds an input stream seeded with a byte array, an output stream of UTF-16 text, a per-byte
 * mask, a counter and two HmacState references. The constructor copies the whole array into the
 * input buffer and sets the counter to 10 when the mask check passes. Finish walks the input bytes
 * from the end and compares them with the secondary codec's key words, so SetSecondaryCodec has to
 * be called before Finish on non-empty input.
 */
using System.IO;
using System.Text;

internal sealed class PacketBuffer
{
    private readonly HmacState primaryCodec;

    private HmacState secondaryCodec;

    private readonly MemoryStream inputBuffer = new MemoryStream();

    private byte remainingBytes;

    private byte flags = byte.MaxValue;

    private byte[] mask;

    private int counter;

    private readonly MemoryStream outputBuffer = new MemoryStream();

    internal PacketBuffer(HmacState codec, byte[] file, bool isMultiMaster, bool isSingleMaster)
	{
		// The first two bytes become remainingBytes and flags only when exactly one master flag is
		// true, which requires at least two bytes. Otherwise remainingBytes stays 0 and flags
		// stays 255.
		if (isMultiMaster != isSingleMaster)
		{
			remainingBytes = file[0];
			flags = file[1];
		}
		inputBuffer.Write(file, 0, file.Length);
		if (ComputeMask(file))
		{
			counter = 10;
		}
		if (!codec.GetFlag())
		{
			HmacState.Transform(0);
		}
		primaryCodec = codec;
	}

	/// <summary>
	/// Each mask byte keeps only the high bit of its source byte and then has bit 1 set. The method
	/// returns whether bit 3 of the first mask byte is set, and an empty array throws when mask[0]
	/// is read.
	/// </summary>
	internal bool ComputeMask(byte[] bytes)
	{
		mask = new byte[bytes.Length];
		int num = 0;
		while (true)
		{
			if (num >= bytes.Length)
			{
				return (mask[0] & 8) == 8;
			}
			mask[num] = (byte)(bytes[num] & 0x80);
			mask[num] |= 2;
			num++;
		}
	}

	/// <summary>
	/// The passed chunk is replaced by the UTF-16 bytes of str. The method returns true while the
	/// output holds fewer than 16 bytes; for example, a 3-character string adds 6 bytes.
	/// </summary>
	internal bool TryAppendText(byte[] chunk, string str)
	{
		chunk = Encoding.Unicode.GetBytes(str);
		outputBuffer.Write(chunk, 0, chunk.Length);
		Advance();
		return outputBuffer.Length < 16L;
	}

	internal HmacState SetSecondaryCodec(int[] replaces, HmacState anchor)
	{
		secondaryCodec = anchor;
		return primaryCodec;
	}

	internal void Finish(bool reset)
	{
		if (reset)
		{
			remainingBytes = 0;
		}
		if (inputBuffer.Length > 0L)
		{
			// The loop visits half the bytes plus one, from the end backwards. For 6 bytes, count
			// is 4, so it covers indices 5 down to 2, each compared with the key word at the same
			// index.
			int count = (int)inputBuffer.Length / 2 + 1;
			byte[] data = inputBuffer.ToArray();
			if (RenderState2.GetCounter() == byte.MaxValue)
			{
				RenderState2.SetCounter(128);
			}
			int num = data.Length - 1;
			for (int num2 = 0; num2 < count; num2++)
			{
				if (data[num] == byte.MaxValue)
				{
					counter++;
				}
				if (data[num] != (byte)secondaryCodec.GetKeyWords()[num])
				{
					RenderState2.SetThreadValue(128);
				}
				num--;
			}
		}
	}

	/// <summary>
	/// Reads a header through a checker bound to this buffer, and takes flags from the tenth entry
	/// when at least ten entries come back.
	/// </summary>
	internal void Configure(string data, bool Cid2GIdMap)
	{
		StreamSignatureChecker checker = new StreamSignatureChecker(this);
		int[] array = checker.ReadHeader(5u, 5u);
		if (array.Length >= 10)
		{
			flags = (byte)array[9];
		}
	}

	/// <summary>
	/// The counter grows by 5 unless it is exactly 10. Because remainingBytes is a byte,
	/// decrementing it from 0 wraps to 255 in the default unchecked context.
	/// </summary>
	private void Advance()
	{
		if (counter != 10)
		{
			counter += 5;
		}
		remainingBytes--;
	}

    internal MemoryStream GetInputBuffer()
	{
		return inputBuffer;
	}

    internal byte GetRemainingBytes()
	{
		return remainingBytes;
	}

    internal byte GetFlags()
	{
		return flags;
	}

    internal MemoryStream GetOutputBuffer()
	{
		return outputBuffer;
	}

    internal HmacState GetPrimaryCodec()
	{
		return primaryCodec;
	}

    internal HmacState GetSecondaryCodec()
	{
		return secondaryCodec;
	}
}

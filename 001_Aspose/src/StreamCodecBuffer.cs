/*
 * Wraps a StreamCodec around one of four cipher classes chosen by name. WriteInput passes a key to
 * the codec's Init, FeedInput writes data into it, and ReadOutput reads GetMacSize bytes back.
 */
using System;

internal sealed class StreamCodecBuffer
{
	private StreamCodec codec;

	internal StreamCodecBuffer(string name)
	{
		this.codec = this.CreateCodec(name);
	}

	internal void WriteInput(byte[] key)
	{
		this.codec.Init(new ByteBuffer9(key));
	}

	internal void FeedInput(byte[] data)
	{
		this.codec.WriteBytes(data, 0, data.Length);
	}

	internal byte[] ReadOutput()
	{
		byte[] array = new byte[this.codec.GetMacSize()];
		this.codec.ReadBytes(array, 0);
		return array;
	}

	/// <summary>
	/// Feeds the whole array, then reads the result from the same codec.
	/// </summary>
	internal byte[] Transform(byte[] data)
	{
		this.FeedInput(data);
		return this.ReadOutput();
	}

	internal int AvailableOutput()
	{
		return this.codec.GetMacSize();
	}

	private StreamCodec CreateCodec(string name)
	{
		string key = name;
		if (key == StringTable.Get(-301237131))
		{
			return new StreamCodec(new CipherOne());
		}
		if (key == StringTable.Get(-301237148))
		{
			return new StreamCodec(new CipherTwo());
		}
		if (key == StringTable.Get(-301405606))
		{
			return new StreamCodec(new CipherThree());
		}
		if (key == StringTable.Get(-301237173))
		{
			return new StreamCodec(new CipherFour());
		}
		// Names are compared to the table strings by ordinal string equality, and any other name
		// throws NotSupportedException with the name appended.
		throw new NotSupportedException(StringTable.Get(-301237179) + name);
	}
}

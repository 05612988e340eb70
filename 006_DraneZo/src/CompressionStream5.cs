/*
 * Wraps one compression session over caller-supplied input and output buffers, driving either a
 * DeflateEngine or an InflateEngine; starting one while the other is set throws a
 * ValidationException. Callers fill inputBuffer, inputOffset and inputCount plus outputBuffer,
 * outputOffset and outputCount, then call Deflate or Inflate. The engines pull input through
 * ReadInput and push results through CopyOutput, which advance the offsets, shrink the counts and
 * grow totalIn and totalOut. Inflate, End and GetStatus need Initialize first; Deflate, Reset,
 * Finish and SetParameters need Start first.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000D")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed class CompressionStream5
{
	public byte[] inputBuffer;

	public int inputOffset;

	public int inputCount;

	public long totalIn;

	public byte[] outputBuffer;

	public int outputOffset;

	public int outputCount;

	public long totalOut;

	public string label;

	internal DeflateEngine engine;

	internal InflateEngine inflater;

	internal uint checksum;

	public DeflateStrategy dictionary;

	public CompressionStrategy level = CompressionStrategy.Default;

	/// <summary>
	/// The overloads that take bits overwrite this value, so later calls without bits reuse the
	/// last window size.
	/// </summary>
	public int windowBits = 15;

	public CompressionStream5()
	{
	}

	/// <summary>
	/// Compress starts deflate and Decompress starts inflate, each using the stored level and
	/// window bits. A nonzero status from either, or any other mode, throws a ValidationException.
	/// </summary>
	public CompressionStream5(CompressionLevel2 mode)
	{
		if (mode == CompressionLevel2.Compress)
		{
			int result = Start();
			if (result != 0)
			{
				throw new ValidationException(StringDecoder2.GetString(1580213012));
			}
		}
		else if (mode == CompressionLevel2.Decompress)
		{
			int result2 = Initialize();
			if (result2 != 0)
			{
				throw new ValidationException(StringDecoder2.GetString(1580213043));
			}
		}
		else
		{
			throw new ValidationException(StringDecoder2.GetString(1580213230));
		}
	}

	public int GetChecksum()
	{
		return (int)checksum;
	}

	public int Initialize()
	{
		return Initialize(windowBits);
	}

	public int Initialize(bool expectHeader)
	{
		return Initialize(windowBits, expectHeader);
	}

	public int Initialize(int bits)
	{
		windowBits = bits;
		return Initialize(bits, true);
	}

	/// <summary>
	/// Throws if a deflate engine exists; otherwise replaces any earlier inflater and returns the
	/// new engine's status code.
	/// </summary>
	public int Initialize(int bits, bool expectHeader)
	{
		windowBits = bits;
		if (engine != null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580213134));
		}
		inflater = new InflateEngine(expectHeader);
		return inflater.Initialize(this, bits);
	}

	public int Inflate(StreamHeader flush)
	{
		if (inflater == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212828));
		}
		return inflater.Inflate(flush);
	}

	/// <summary>
	/// Clears inflater once the engine has finished, so Inflate, End and GetStatus throw until
	/// Initialize runs again.
	/// </summary>
	public int End()
	{
		if (inflater == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212828));
		}
		int result = inflater.End();
		inflater = null;
		return result;
	}

	public int GetStatus()
	{
		if (inflater == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212828));
		}
		return inflater.Sync();
	}

	public int Start()
	{
		return StartDeflate(true);
	}

	public int Start(CompressionStrategy compressionLevel)
	{
		level = compressionLevel;
		return StartDeflate(true);
	}

	public int Start(CompressionStrategy compressionLevel, bool wantsChecksum)
	{
		level = compressionLevel;
		return StartDeflate(wantsChecksum);
	}

	public int Start(CompressionStrategy compressionLevel, int bits)
	{
		level = compressionLevel;
		windowBits = bits;
		return StartDeflate(true);
	}

	public int Start(CompressionStrategy compressionLevel, int bits, bool wantsChecksum)
	{
		level = compressionLevel;
		windowBits = bits;
		return StartDeflate(wantsChecksum);
	}

	/// <summary>
	/// Refuses to start while an inflater exists. The new DeflateEngine gets the checksum choice
	/// before Initialize, which receives this stream along with level, windowBits and dictionary.
	/// </summary>
	private int StartDeflate(bool wantsChecksum)
	{
		if (inflater != null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212836));
		}
		engine = new DeflateEngine();
		engine.SetWantsChecksum(wantsChecksum);
		return engine.Initialize(this, level, windowBits, dictionary);
	}

	public int Deflate(StreamHeader flush)
	{
		if (engine == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212794));
		}
		return engine.Deflate(flush);
	}

	/// <summary>
	/// Only drops the deflate engine reference and returns 0; Deflate then throws until Start runs
	/// again, and Initialize becomes allowed.
	/// </summary>
	public int Reset()
	{
		if (engine == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212794));
		}
		engine = null;
		return 0;
	}

	/// <summary>
	/// Calls the engine's own Reset but keeps the engine object, so the null checks in the deflate
	/// methods still pass.
	/// </summary>
	public void Finish()
	{
		if (engine == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212794));
		}
		engine.Reset();
	}

	public int SetParameters(CompressionStrategy compressionLevel, DeflateStrategy strategy)
	{
		if (engine == null)
		{
			throw new ValidationException(StringDecoder2.GetString(1580212794));
		}
		return engine.SetParameters(compressionLevel, strategy);
	}

	/// <summary>
	/// Hands data to the inflater as a preset dictionary when one exists, otherwise to the deflate
	/// engine; with neither engine present it throws.
	/// </summary>
	public int Feed(byte[] data)
	{
		if (inflater != null)
		{
			return inflater.SetDictionary(data);
		}
		if (engine != null)
		{
			return engine.SetDictionary(data);
		}
		throw new ValidationException(StringDecoder2.GetString(1580212930));
	}

	/// <summary>
	/// Moves as many pending compressed bytes as fit into the output window. Example: PendingCount
	/// 10 and outputCount 4 copy 4 bytes, leaving PendingCount at 6 and PendingOffset moved on by
	/// 4. Once PendingCount reaches 0, PendingOffset returns to 0 so the pending buffer is refilled
	/// from its start.
	/// </summary>
	internal void CopyOutput()
	{
		int count = engine.PendingCount;
		if (count > outputCount)
		{
			count = outputCount;
		}
		if (count == 0)
		{
			return;
		}
		// Rejects any copy that would read past the pending buffer or write past the output
		// buffer.
		if (engine.PendingBuffer.Length <= engine.PendingOffset || outputBuffer.Length <= outputOffset || engine.PendingBuffer.Length < engine.PendingOffset + count || outputBuffer.Length < outputOffset + count)
		{
			throw new ValidationException(string.Format(StringDecoder2.GetString(1580212991), engine.PendingBuffer.Length, engine.PendingCount));
		}
		Array.Copy(engine.PendingBuffer, engine.PendingOffset, outputBuffer, outputOffset, count);
		outputOffset += count;
		engine.PendingOffset += count;
		totalOut += count;
		outputCount -= count;
		engine.PendingCount -= count;
		if (engine.PendingCount == 0)
		{
			engine.PendingOffset = 0;
		}
	}

	/// <summary>
	/// Copies up to size bytes from the input window into buffer and returns the number taken, or 0
	/// when either inputCount or size is 0. The Adler-32 checksum covers exactly the consumed bytes
	/// and is updated before inputOffset advances, gated by the deflate engine's flag.
	/// </summary>
	internal int ReadInput(byte[] buffer, int offset, int size)
	{
		int count = inputCount;
		if (count > size)
		{
			count = size;
		}
		if (count == 0)
		{
			return 0;
		}
		inputCount -= count;
		if (engine.WantsChecksum())
		{
			checksum = Adler32Checksum3.Update(checksum, inputBuffer, inputOffset, count);
		}
		Array.Copy(inputBuffer, inputOffset, buffer, offset, count);
		inputOffset += count;
		totalIn += count;
		return count;
	}
}

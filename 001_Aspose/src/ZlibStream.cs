/*
 * Tracks input and output buffer cursors, running totals and a checksum for one compression engine
 * at a time, either a CellState inflater or a Deflater2 deflater. An Initialize method creates the
 * engine and passes this object to it, after which Inflate, Deflate or Process forward work to it.
 * Starting one engine while the other is present throws, and EndInflate or EndDeflate releases it.
 * ReadInto moves bytes out of inputBuffer while updating the checksum, and CopyOutput moves the
 * deflater's pending bytes into outputBuffer.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000D")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed class ZlibStream
{
	public ZlibStream()
	{
	}

	public ZlibStream(InflateMode mode)
	{
		// Compress mode starts a deflater with the default level and 15 window bits, and
		// Decompress mode starts an inflater expecting a header. A nonzero status or any other
		// mode throws.
		if (mode == InflateMode.Compress)
		{
			if (this.InitializeDeflater() != 0)
			{
				throw new ProcessingException4(StringTable.xjd(-301938819));
			}
			return;
		}
		else
		{
			if (mode != InflateMode.Decompress)
			{
				throw new ProcessingException4(StringTable.xjd(-301939541));
			}
			if (this.InitializeInflateDefault() != 0)
			{
				throw new ProcessingException4(StringTable.xjd(-301938864));
			}
			return;
		}
	}

	public int GetChecksumValue()
	{
		return (int)this.checksum;
	}

	public int InitializeInflateDefault()
	{
		return this.InitializeInflateWithWindow(this.windowBits);
	}

	/// <summary>
	/// Reuses the last stored window bits, which are 15 unless changed.
	/// </summary>
	public int InitializeInflateWithHeader(bool expectHeader)
	{
		return this.InitializeInflate(this.windowBits, expectHeader);
	}

	public int InitializeInflateWithWindow(int windowBits)
	{
		this.windowBits = windowBits;
		return this.InitializeInflate(windowBits, true);
	}

	public int InitializeInflate(int windowBits, bool expectHeader)
	{
		this.windowBits = windowBits;
		if (this.deflater != null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939573));
		}
		this.inflater = new CellState(expectHeader);
		return this.inflater.azue(this, windowBits);
	}

	public int Inflate(ByteSource4 source)
	{
		if (this.inflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939515));
		}
		return this.inflater.azue(source);
	}

	public int EndInflate()
	{
		if (this.inflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939515));
		}
		int result = this.inflater.azug();
		this.inflater = null;
		return result;
	}

	public int GetInflateAvailable()
	{
		if (this.inflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939515));
		}
		return this.inflater.azuh();
	}

	public int InitializeDeflater()
	{
		return this.StartDeflate(true);
	}

	public int InitializeDeflateWithLevel(CompressionMethod level)
	{
		this.compressionLevel = level;
		return this.StartDeflate(true);
	}

	public int InitializeDeflateWithHeader(CompressionMethod level, bool wantHeader)
	{
		this.compressionLevel = level;
		return this.StartDeflate(wantHeader);
	}

	public int InitializeDeflateWithWindow(CompressionMethod level, int windowBits)
	{
		this.compressionLevel = level;
		this.windowBits = windowBits;
		return this.StartDeflate(true);
	}

	public int InitializeDeflate(CompressionMethod level, int windowBits, bool wantHeader)
	{
		this.compressionLevel = level;
		this.windowBits = windowBits;
		return this.StartDeflate(wantHeader);
	}

	private int StartDeflate(bool wantHeader)
	{
		if (this.inflater != null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939667));
		}
		this.deflater = new Deflater2();
		this.deflater.beyz(wantHeader);
		// The deflater is started with the level, window bits and dictionary set before this call.
		return this.deflater.beyy(this, this.compressionLevel, this.windowBits, this.dictionary);
	}

	public int Deflate(ByteSource4 source)
	{
		if (this.deflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939617));
		}
		return this.deflater.bezc(source);
	}

	public int EndDeflate()
	{
		if (this.deflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939617));
		}
		// Ending only drops the deflater and always reports 0.
		this.deflater = null;
		return 0;
	}

	public void Flush()
	{
		if (this.deflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939617));
		}
		this.deflater.bezi();
	}

	public int DeflateWithDictionary(CompressionMethod level, DeflateDictionary dictionary)
	{
		if (this.deflater == null)
		{
			throw new ProcessingException4(StringTable.xjd(-301939617));
		}
		return this.deflater.beyy(level, dictionary);
	}

	public int Process(byte[] data)
	{
		// The inflater takes priority when present; with no engine this throws.
		if (this.inflater != null)
		{
			return this.inflater.azue(data);
		}
		if (this.deflater != null)
		{
			return this.deflater.beyy(data);
		}
		throw new ProcessingException4(StringTable.xjd(-301939641));
	}

	internal void CopyOutput()
	{
		// Copies as many pending bytes as the output space allows: with 100 pending at bexa 20 and
		// 60 bytes of space, 60 are copied, leaving 40 pending at bexa 80 and no space.
		int count = this.deflater.bexb;
		if (count > this.outputRemaining)
		{
			count = this.outputRemaining;
		}
		if (count == 0)
		{
			return;
		}
		if (this.deflater.bewz.Length <= this.deflater.bexa || this.outputBuffer.Length <= this.outputOffset || this.deflater.bewz.Length < this.deflater.bexa + count || this.outputBuffer.Length < this.outputOffset + count)
		{
			throw new ProcessingException4(string.Format(StringTable.xjd(-301939292), this.deflater.bewz.Length, this.deflater.bexb));
		}
		System.Buffer.BlockCopy(this.deflater.bewz, this.deflater.bexa, this.outputBuffer, this.outputOffset, count);
		this.outputOffset += count;
		this.deflater.bexa += count;
		this.totalOut += (long)count;
		this.outputRemaining -= count;
		this.deflater.bexb -= count;
		// Once all pending bytes are drained, the read position resets to the buffer start.
		if (this.deflater.bexb == 0)
		{
			this.deflater.bexa = 0;
		}
	}

	internal int ReadInto(byte[] buffer, int offset, int size)
	{
		// Takes at most size bytes; with 10 available and size 4, 4 are copied and 6 remain. A
		// deflater must exist, since its bezh() decides whether the checksum covers these bytes.
		int count = this.inputRemaining;
		if (count > size)
		{
			count = size;
		}
		if (count == 0)
		{
			return 0;
		}
		this.inputRemaining -= count;
		if (this.deflater.bezh())
		{
			// The Adler32 checksum is updated before the copy, over exactly the bytes being
			// consumed.
			this.checksum = Adler32.befu(this.checksum, this.inputBuffer, this.inputOffset, count);
		}
		System.Buffer.BlockCopy(this.inputBuffer, this.inputOffset, buffer, offset, count);
		this.inputOffset += count;
		this.totalIn += (long)count;
		return count;
	}

	public byte[] inputBuffer;

	public int inputOffset;

	public int inputRemaining;

	public long totalIn;

	public byte[] outputBuffer;

	public int outputOffset;

	public int outputRemaining;

	public long totalOut;

	public string message;

	internal Deflater2 deflater;

	internal CellState inflater;

	internal uint checksum;

	public DeflateDictionary dictionary;

	public CompressionMethod compressionLevel = CompressionMethod.Default;

	/// <summary>
	/// Window bits default to 15 and are overwritten by the inflate and windowed deflate
	/// initializers.
	/// </summary>
	public int windowBits = 15;
}

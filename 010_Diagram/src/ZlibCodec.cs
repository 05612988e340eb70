/*
 * Holds the buffers, offsets and counters shared between a caller and a deflate or inflate engine.
 * Callers set the input and output arrays with their offsets and available counts, then call
 * Deflate or Inflate. The engine advances those counters through ReadInput and CopyOutput. Only
 * one engine can be live at a time: creating one kind while the other exists throws, and each End
 * call drops its engine.
 */
using System;

internal sealed class ZlibCodec
{
	/// <summary>
	/// InputOffset and InputAvailable mark the unread part of InputBuffer. ReadInput moves them
	/// forward and adds to TotalIn.
	/// </summary>
	public byte[] InputBuffer;
	public int InputOffset;
	public int InputAvailable;
	public long TotalIn;
	/// <summary>
	/// OutputOffset and OutputAvailable mark the free part of OutputBuffer. CopyOutput fills that
	/// space and adds to TotalOut.
	/// </summary>
	public byte[] OutputBuffer;
	public int OutputOffset;
	public int OutputAvailable;
	public long TotalOut;
	public string Filename;
	internal DeflateManager CompressState;
	internal ZlibInflater DecompressState;
	/// <summary>
	/// Running Adler-32 of the input, updated in ReadInput only when the deflater is wrapped.
	/// </summary>
	internal long Checksum;
	public ProgressCallback PresetDictionary;
	public CompressionLevel CompressionLevel = CompressionLevel.Default;
	/// <summary>
	/// 15 bits gives a window of 2 to the 15th, or 32768 bytes.
	/// </summary>
	public int WindowBits = 15;

	public ZlibCodec()
	{
	}

	/// <summary>
	/// Sets up the engine for the given mode with the current settings. A nonzero init result, or
	/// any mode other than the two handled, throws ReaderException.
	/// </summary>
	public ZlibCodec(CompressionMode4 mode)
	{
		if (mode == CompressionMode4.Compress)
		{
			int result = this.DeflateStart();
			if (result != 0)
			{
				throw new ReaderException(StringTable.GetString2(-231391255));
			}
		}
		else if (mode == CompressionMode4.Decompress)
		{
			int result = this.InflateInit();
			if (result != 0)
			{
				throw new ReaderException(StringTable.GetString2(-231391290));
			}
		}
		else
		{
			throw new ReaderException(StringTable.GetString2(-231391325));
		}
	}

	public long GetChecksum()
	{
		return this.Checksum;
	}

	public int InflateInit()
	{
		return this.DeflateInit(this.WindowBits);
	}

	public int InflateInit(bool wrapped)
	{
		return this.InitializeInflate(this.WindowBits, wrapped);
	}

	/// <summary>
	/// Stores the window size and creates a wrapped inflater.
	/// </summary>
	public int DeflateInit(int windowBits)
	{
		this.WindowBits = windowBits;
		return this.InitializeInflate(windowBits, true);
	}

	/// <summary>
	/// Throws while a deflater is live. Otherwise it replaces any current inflater and returns that
	/// inflater's init result, which the constructor treats as success when it is 0.
	/// </summary>
	public int InitializeInflate(int windowBits, bool wrapped)
	{
		this.WindowBits = windowBits;
		if (this.CompressState != null)
		{
			throw new ReaderException(StringTable.GetString2(-231391357));
		}
		this.DecompressState = new ZlibInflater(wrapped);
		return this.DecompressState.Initialize(this, windowBits);
	}

	public int Inflate(CompressionOptions flush)
	{
		if (this.DecompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391663));
		}
		return this.DecompressState.Inflate(flush);
	}

	/// <summary>
	/// Ends and drops the inflater so that a deflater can be created afterwards. Calling this again
	/// throws.
	/// </summary>
	public int EndInflate()
	{
		if (this.DecompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391663));
		}
		int result = this.DecompressState.End();
		this.DecompressState = null;
		return result;
	}

	public int GetDecompressResult()
	{
		if (this.DecompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391663));
		}
		return this.DecompressState.Sync();
	}

	public int DeflateStart()
	{
		return this.CreateDeflater(true);
	}

	/// <summary>
	/// Each overload stores its level and window bits on the codec before creating the deflater, so
	/// those values persist for later inits.
	/// </summary>
	public int InitializeDeflate(CompressionLevel level)
	{
		this.CompressionLevel = level;
		return this.CreateDeflater(true);
	}

	public int InitializeDeflate(CompressionLevel level, bool wrapped)
	{
		this.CompressionLevel = level;
		return this.CreateDeflater(wrapped);
	}

	public int InitializeDeflate(CompressionLevel level, int windowBits)
	{
		this.CompressionLevel = level;
		this.WindowBits = windowBits;
		return this.CreateDeflater(true);
	}

	public int InitializeDeflate(CompressionLevel level, int windowBits, bool wrapped)
	{
		this.CompressionLevel = level;
		this.WindowBits = windowBits;
		return this.CreateDeflater(wrapped);
	}

	/// <summary>
	/// Throws while an inflater is live. A new deflater replaces any existing one and starts with
	/// the codec's level, window bits and PresetDictionary.
	/// </summary>
	private int CreateDeflater(bool wrapped)
	{
		if (this.DecompressState != null)
		{
			throw new ReaderException(StringTable.GetString2(-231391687));
		}
		this.CompressState = new DeflateManager();
		this.CompressState.SetWrapped(wrapped);
		return this.CompressState.Initialize(this, this.CompressionLevel, this.WindowBits, this.PresetDictionary);
	}

	public int Deflate(CompressionOptions flush)
	{
		if (this.CompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391537));
		}
		return this.CompressState.Deflate(flush);
	}

	public int EndDeflate()
	{
		if (this.CompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391537));
		}
		int result = this.CompressState.End();
		this.CompressState = null;
		return result;
	}

	public void ResetDeflate()
	{
		if (this.CompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391537));
		}
		this.CompressState.Reset();
	}

	public int SetDeflateParams(CompressionLevel level, ProgressCallback strategy)
	{
		if (this.CompressState == null)
		{
			throw new ReaderException(StringTable.GetString2(-231391537));
		}
		return this.CompressState.SetParams(level, strategy);
	}

	/// <summary>
	/// Applies the dictionary to whichever engine exists, checking the inflater first. With neither
	/// engine present it throws.
	/// </summary>
	public int SetDictionary(byte[] dictionary)
	{
		if (this.DecompressState != null)
		{
			return this.DecompressState.SetDictionary(dictionary);
		}
		if (this.CompressState != null)
		{
			return this.CompressState.SetDictionary(dictionary);
		}
		throw new ReaderException(StringTable.GetString2(-231391529));
	}

	/// <summary>
	/// Moves pending compressed bytes into OutputBuffer, limited to the smaller of PendingCount and
	/// OutputAvailable. For example, 100 pending bytes and 40 free give a copy of 40, leaving 60
	/// pending from NextPending+40.
	/// </summary>
	internal void CopyOutput()
	{
		int count = this.CompressState.PendingCount;
		if (count > this.OutputAvailable)
		{
			count = this.OutputAvailable;
		}
		if (count == 0)
		{
			return;
		}
		// If the copy would run past the end of either array, ReaderException is thrown before
		// anything is moved.
		if (this.CompressState.Pending.Length <= this.CompressState.NextPending || this.OutputBuffer.Length <= this.OutputOffset || this.CompressState.Pending.Length < this.CompressState.NextPending + count || this.OutputBuffer.Length < this.OutputOffset + count)
		{
			throw new ReaderException(string.Format(StringTable.GetString2(-231391566), this.CompressState.Pending.Length, this.CompressState.PendingCount));
		}
		Array.Copy(this.CompressState.Pending, this.CompressState.NextPending, this.OutputBuffer, this.OutputOffset, count);
		this.OutputOffset += count;
		this.CompressState.NextPending += count;
		this.TotalOut += (long)count;
		this.OutputAvailable -= count;
		this.CompressState.PendingCount -= count;
		// Once everything pending has been copied out, NextPending goes back to 0 so the pending
		// buffer is refilled from its start.
		if (this.CompressState.PendingCount == 0)
		{
			this.CompressState.NextPending = 0;
		}
	}

	/// <summary>
	/// Copies up to size bytes of input into buffer at start and returns the count, which is 0 when
	/// no input remains or size is 0. The checksum is computed over the bytes before they are
	/// copied. CompressState must exist even when this is used for other purposes.
	/// </summary>
	internal int ReadInput(byte[] buffer, int start, int size)
	{
		int count = this.InputAvailable;
		if (count > size)
		{
			count = size;
		}
		if (count == 0)
		{
			return 0;
		}
		this.InputAvailable -= count;
		if (this.CompressState.IsWrapped())
		{
			this.Checksum = Adler32Checksum.UpdateAdler32(this.Checksum, this.InputBuffer, this.InputOffset, count);
		}
		Array.Copy(this.InputBuffer, this.InputOffset, buffer, start, count);
		this.InputOffset += count;
		this.TotalIn += (long)count;
		return count;
	}
}

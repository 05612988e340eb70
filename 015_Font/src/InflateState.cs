/// <summary>
/// Runs the zlib (RFC 1950) decompression state machine over a ZlibStream's input buffer.
/// Initialize attaches the stream and builds a DecodeContext window, and then each Inflate call
/// consumes bytes at NextIn through the two header bytes, an optional four-byte dictionary id, the
/// blocks decoded by Window.Process, and the four-byte trailer checksum. Because _state persists
/// between calls, input can arrive in pieces. SetDictionary resumes after a dictionary request, and
/// Sync scans for a flush marker after bad data. With _wrap false, the header and trailer are
/// skipped.
/// </summary>
sealed internal class InflateState
{
	private enum InflateState2
	{
		METHOD,
		FLAG,
		DIC4,
		DIC3,
		DIC2,
		DIC1,
		DIC0,
		BLOCKS,
		CHECK4,
		CHECK3,
		CHECK2,
		CHECK1,
		DONE,
		BAD
	}

	private InflateState2 _state;
	
	internal ZlibStream Stream;
	
	internal int CmfByte;
	internal uint ExpectedChecksum;
	internal uint Checksum;
	
	internal int SyncMatch;
	internal int WindowBits;
	
	internal DecodeContext Window;

	public InflateState() : this(true)
	{
		
	}
	
	public InflateState(bool wrap)
	{
		this._wrap = wrap;
	}
	
	/// <summary>
	/// Sync searches for these bytes, which are an empty stored block's length 0000 followed by its
	/// complement FFFF.
	/// </summary>
	static readonly byte[] _mark = new byte[] {0, 0, 0xff, 0xff};

	internal bool ExpectsHeader()
	{
		return this._wrap;
	}
	
	internal void SetExpectsHeader(bool flag)
	{
		this._wrap = flag;
	}
	
	internal int Reset()
	{
		Stream.TotalIn = Stream.TotalOut = 0L;
		Stream.Message = null;
		
		_state = (ExpectsHeader() ? InflateState2.METHOD : InflateState2.BLOCKS);
		Window.Reset();
		
		return 0;
	}

	internal int ReleaseWindow()
	{
		if (Window != null)
		    Window.Free();
		
		Window = null;
		
		return 0;
	}

	internal int Initialize(ZlibStream stream, int windowBits)
	{
		Stream = stream;
		Stream.Message = null;
		Window = null;

		// Window sizes from 256 bytes (8 bits) to 32 KiB (15 bits) are accepted.
		if (windowBits < 8 || windowBits > 15)
		{
			ReleaseWindow();
			throw new ZlibException(StringDecoder.GetString(1905174132));
		}

		WindowBits = windowBits;
		Window = new DecodeContext(stream, ExpectsHeader() ? this : null, 1 << windowBits);
		Reset();

		return 0;
	}
	
	internal int Inflate(FlushMode flushStategy)
	{
		int avail;
		int ok = 0;
		int result;

		if (Stream.InputBuffer == null)
			throw new ZlibException(StringDecoder.GetString(1905174159));

		// result stays -5 only while no byte has been consumed in this call, because every byte
		// read sets it to 0; a return for lack of input therefore shows whether any progress was
		// made.
		result = -5;
		
		while (true)
		{
			switch (_state)
			{
				case InflateState2.METHOD:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					
					CmfByte = Stream.InputBuffer[Stream.NextIn++];
					// The low nibble must be 8; for example 0x78 passes and has a window field of
					// 7, meaning 15 bits.
					if ((CmfByte & 0xF) != 8)
					{
						_state = InflateState2.BAD;
						Stream.Message = string.Format(StringDecoder.GetString(1905174187), CmfByte);
						SyncMatch = 5;
						continue;
					}
					
					if ((CmfByte >> 4) + 8 > WindowBits)
					{
						_state = InflateState2.BAD;
						Stream.Message = string.Format(StringDecoder.GetString(1905174231), (CmfByte >> 4) + 8);
						SyncMatch = 5;
						continue;
					}
				
					_state = InflateState2.FLAG;
					continue;
					
				case InflateState2.FLAG:

					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;

					avail = (Stream.InputBuffer[Stream.NextIn++] & 0xFF);
					
					// The two header bytes, read as a big-endian number, must be a multiple of 31;
					// for example 0x78 0x9C gives 30876, which is 31 × 996.
					if ((((CmfByte << 8) + avail) % 31) != 0)
					{
						_state = InflateState2.BAD;
						Stream.Message = StringDecoder.GetString(1905174263);
						SyncMatch = 5;
						continue;
					}
					
					_state = ((avail & 32) == 0 ? InflateState2.BLOCKS : InflateState2.DIC4);
					continue;

				case InflateState2.DIC4:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					// DIC4 through DIC1 build the id big-endian, one byte per state, so the bytes
					// 12 34 56 78 give 0x12345678.
					this.Checksum = (uint)(Stream.InputBuffer[Stream.NextIn++] << 24 & 0xFF000000L);
					
					this._state = InflateState2.DIC3;
					continue;
					
				case InflateState2.DIC3:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum += (uint)Stream.InputBuffer[Stream.NextIn++] << 16 & 0xFF0000u;
					this._state = InflateState2.DIC2;
					continue;
					
				case InflateState2.DIC2:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum += (uint)Stream.InputBuffer[Stream.NextIn++] << 8 & 0xFF00u;
					this._state = InflateState2.DIC1;
					continue;

				case InflateState2.DIC1:

					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum += Stream.InputBuffer[Stream.NextIn++] & 0xFFu;
					
					Stream.Checksum = this.Checksum;
					
					this._state = InflateState2.DIC0;
					
					// Returns 2 so the caller supplies the dictionary through SetDictionary;
					// calling Inflate again from DIC0 returns -2 and leaves the state BAD.
					return 2;

				case InflateState2.DIC0:

					_state = InflateState2.BAD;
					Stream.Message = StringDecoder.GetString(1905173052);
					SyncMatch = 0;
					return -2;

				case InflateState2.BLOCKS:
					
					result = Window.Process(result);

					// A -3 from the window marks the data bad, and 1 means the last block ended;
					// any other code is returned to the caller.
					if (result == -3)
					{
						_state = InflateState2.BAD;
						SyncMatch = 0;
						continue;
					}

					if (result == 0)
						result = ok;

					if (result != 1)
						return result;

					result = ok;
					ExpectedChecksum = Window.Reset();

					if (!ExpectsHeader())
					{
						_state = InflateState2.DONE;
						return 1;
					}

					_state = InflateState2.CHECK4;
					continue;
					
				case InflateState2.CHECK4:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum = (uint)(Stream.InputBuffer[Stream.NextIn++] << 24 & 0xFF000000L);
					
					this._state = InflateState2.CHECK3;
					continue;
					
				case InflateState2.CHECK3:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum += (uint)Stream.InputBuffer[Stream.NextIn++] << 16 & 0xFF0000u;
					
					this._state = InflateState2.CHECK2;
					continue;
					
				case InflateState2.CHECK2:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum += (uint)Stream.InputBuffer[Stream.NextIn++] << 8 & 0xFF00u;
					
					this._state = InflateState2.CHECK1;
					continue;
					
				case InflateState2.CHECK1:
					
					if (Stream.AvailIn == 0)
						return result;
					
					result = ok;
					
					Stream.AvailIn--;
					Stream.TotalIn++;
					this.Checksum += Stream.InputBuffer[Stream.NextIn++] & 0xFFu;
					
					if (ExpectedChecksum == Checksum)
					{
						_state = InflateState2.DONE;
						return 1;
					}
					
					_state = InflateState2.BAD;
					Stream.Message = StringDecoder.GetString(1905174288);
					// SyncMatch 5 makes a later Sync return -3 without scanning, while errors in
					// block data set 0 and leave recovery possible.
					SyncMatch = 5;
					continue;
					
				case InflateState2.DONE:
					
					return 1;

				case InflateState2.BAD:
					
					throw new ZlibException(string.Format(StringDecoder.GetString(1905174319), Stream.Message));

				default:
					
					throw new ZlibException(StringDecoder.GetString(1905173305));
			}
		}
	}

	internal int SetDictionary(byte[] dictionary)
	{
		int index = 0;
		int length = dictionary.Length;

		if (_state != InflateState2.DIC0)
			throw new ZlibException(StringDecoder.GetString(1905173305));

		// The dictionary's checksum, seeded with 1, must equal the id stored from the header;
		// otherwise -3 is returned and the state stays DIC0.
		if (ChecksumHelper.Compute(1u, dictionary, 0, dictionary.Length) != Stream.Checksum)
			return -3;

		Stream.Checksum = ChecksumHelper.Compute(0u, null, 0, 0);

		// Only the last (window size - 1) bytes are kept; with WindowBits 8, a 300-byte dictionary
		// gives length 255 starting at index 45.
		if (length >= 1 << WindowBits)
		{
			length = (1 << WindowBits) - 1;
			index = dictionary.Length - length;
		}

		Window.SetDictionary(dictionary, index, length);
		_state = InflateState2.BLOCKS;

		return 0;
	}

	internal int Sync()
	{
		if (_state != InflateState2.BAD)
		{
			_state = InflateState2.BAD;
			SyncMatch = 0;
		}

		int available = Stream.AvailIn;
		if (available == 0)
			return -5;

		int index = Stream.NextIn;
		int match = SyncMatch;

		for (; available != 0 && match < 4; available--)
		{
			// A zero byte that doesn't fit still starts a new run: at match 2, another 00 keeps 2,
			// and at match 3 (00 00 FF), a 00 restarts at 1; any other byte resets to 0.
			if (Stream.InputBuffer[index] == _mark[match])
				match++;
			else if (Stream.InputBuffer[index] != 0)
				match = 0;
			else
				match = 4 - match;

			index++;
		}

		// Scanned bytes are consumed even when the marker is incomplete, and the partial count is
		// saved in SyncMatch so the next call resumes the search.
		Stream.TotalIn += index - Stream.NextIn;
		Stream.NextIn = index;
		Stream.AvailIn = available;
		SyncMatch = match;

		if (match != 4)
			return -3;

		// Reset zeroes the byte counters, so they are saved and restored around it.
		long totalIn = Stream.TotalIn;
		long totalOut = Stream.TotalOut;
		Reset();
		Stream.TotalIn = totalIn;
		Stream.TotalOut = totalOut;
		_state = InflateState2.BLOCKS;

		return 0;
	}

	internal int GetWindowSpace(ZlibStream stream)
	{
		return Window.SyncPoint();
	}

    private bool _wrap;
}

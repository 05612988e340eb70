/// <summary>
/// Decodes a zlib-style stream as a state machine held in mode, fed one byte at a time from the
/// CompressionStream fields decc (input), decd (next index), dece (bytes left) and decf (total
/// consumed), with error text left in deck. Decode checks the two header bytes, reads an optional
/// four-byte dictionary id, hands block data to the Inflater3 in blocks, then compares a four-byte
/// trailer with CheckBuffer[0]. Reset must run first to check windowBits and create blocks.
/// SetDictionary resumes after Decode returns 2, and Sync scans for a 0,0,FF,FF marker after an
/// error.
/// </summary>
sealed class InflateState2
{
	internal int mode;

	internal int method;

	internal long need;

	internal int marker;

	internal int noWrap;

	internal int windowBits;

	internal Inflater3 blocks;

	internal long[] CheckBuffer = new long[1];

	public InflateState2()
	{
	}

	/// <summary>
	/// Pattern that Sync searches for; marker holds how many of its bytes have matched, so a search
	/// can resume in a later call.
	/// </summary>
	private static byte[] mark = new byte[]{0, 0, unchecked((byte)(255)), 
		unchecked((byte)(255))};

	internal int ResetState(CompressionStream stream)
	{
		if (stream == null || stream.decm == null)
		{
			return -2;
		}
		else
		{
			stream.totalOut = stream.decf = 0L;
			stream.deck = null;
			// Headerless streams go straight to block decoding (mode 7); others restart at the
			// first header byte.
			stream.decm.mode = stream.decm.noWrap != 0 ? 7 : 0;
			stream.decm.blocks.Reset(stream, null);
			return 0;
		}
	}

	internal int ReleaseWindow(CompressionStream stream)
	{
		if (blocks != null)
		{
			blocks.End(stream);
		}
		blocks = null;
		return 0;
	}

	internal int Reset(CompressionStream stream, int bits)
	{
		stream.deck = null;
		blocks = null;
		noWrap = 0;
		// A negative value selects headerless mode, so -15 gives a 32768-byte window with noWrap
		// set.
		if (bits < 0)
		{
			bits = -bits;
			noWrap = 1;
		}
		// Only 8 to 15 are accepted; any other value drops blocks and returns -2.
		if (bits < 8 || bits > 15)
		{
			ReleaseWindow(stream);
			return -2;
		}
		else
		{
			windowBits = bits;
			stream.decm.blocks = new Inflater3(stream, stream.decm.noWrap != 0 ? null : this
				, 1 << bits);
			ResetState(stream);
			return 0;
		}
	}

	internal int Decode(CompressionStream stream, int flush)
	{
		int result;
		if (stream == null || stream.decm == null || stream.decc == null)
		{
			return -2;
		}
		// With flush 4, later returns become -5, otherwise 0; result starts at -5, so a call that
		// consumes nothing returns -5.
		flush = flush == 4 ? -5 : 0;
		result = -5;
		for (; ; )
		{
			switch (stream.decm.mode)
			{
				case 0:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.method = stream.decc[stream.decd++];
					// The low nibble must be 8, and the high nibble + 8 may not exceed windowBits:
					// 0x78 gives 7 + 8 = 15.
					if ((stream.decm.method & 0x0f) != 8)
					{
						stream.decm.mode = 13;
						stream.deck = StringDecoder2.GetString(1581235233);
						stream.decm.marker = 5;
						break;
					}
					if ((stream.decm.method >> 4) + 8 > stream.decm.windowBits)
					{
						stream.decm.mode = 13;
						stream.deck = StringDecoder2.GetString(1581235392);
						stream.decm.marker = 5;
						break;
					}
					stream.decm.mode = 1;
					goto case 1;
				}

				case 1:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					int flags;
					flags = stream.decc[stream.decd++] & 0xff;
					// The method and flag bytes, read as a big-endian 16-bit number, must be a
					// multiple of 31: 0x78 0x9C gives 30876 = 31 × 996.
					if (((stream.decm.method << 8) + flags) % 31 != 0)
					{
						stream.decm.mode = 13;
						stream.deck = StringDecoder2.GetString(1580256316);
						stream.decm.marker = 5;
						break;
					}
					// Flag bit 0x20 means a dictionary id follows; without it decoding goes
					// straight to blocks.
					if ((flags & 0x20) == 0)
					{
						stream.decm.mode = 7;
						break;
					}
					stream.decm.mode = 2;
					goto case 2;
				}

				case 2:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					// Modes 2 to 5 build the id big-endian in need, one byte per mode, so a call
					// can stop between bytes and resume there.
					stream.decm.need = (stream.decc[stream.decd++] & 0xff) << 24 & 0xff000000L;
					stream.decm.mode = 3;
					goto case 3;
				}

				case 3:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need += (stream.decc[stream.decd++] & 0xff) << 16 & 0xff0000L;
					stream.decm.mode = 4;
					goto case 4;
				}

				case 4:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need += (stream.decc[stream.decd++] & 0xff) << 8 & 0xff00L;
					stream.decm.mode = 5;
					goto case 5;
				}

				case 5:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need += stream.decc[stream.decd++] & 0xffL;
					// The id is published in deco and 2 is returned. The caller must then call
					// SetDictionary, because Decode in mode 6 returns -2 and enters error mode.
					stream.deco = stream.decm.need;
					stream.decm.mode = 6;
					return 2;
				}

				case 6:
				{
					stream.decm.mode = 13;
					stream.deck = StringDecoder2.GetString(1580253612);
					stream.decm.marker = 0;
					return -2;
				}

				case 7:
				{
					// -3 moves to error mode, 0 becomes the flush result, and any value other than
					// 1 is returned as is; 1 means the last block ended.
					result = stream.decm.blocks.Decompress(stream, result);
					if (result == -3)
					{
						stream.decm.mode = 13;
						stream.decm.marker = 0;
						break;
					}
					if (result == 0)
					{
						result = flush;
					}
					if (result != 1)
					{
						return result;
					}
					result = flush;
					// CheckBuffer is passed to blocks.Reset here, and its first element is what
					// mode 11 compares the trailer with; headerless streams have no trailer and
					// finish at once.
					stream.decm.blocks.Reset(stream, stream.decm.CheckBuffer);
					if (stream.decm.noWrap != 0)
					{
						stream.decm.mode = 12;
						break;
					}
					stream.decm.mode = 8;
					goto case 8;
				}

				case 8:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need = (stream.decc[stream.decd++] & 0xff) << 24 & 0xff000000L;
					stream.decm.mode = 9;
					goto case 9;
				}

				case 9:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need += (stream.decc[stream.decd++] & 0xff) << 16 & 0xff0000L;
					stream.decm.mode = 10;
					goto case 10;
				}

				case 10:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need += (stream.decc[stream.decd++] & 0xff) << 8 & 0xff00L;
					stream.decm.mode = 11;
					goto case 11;
				}

				case 11:
				{
					if (stream.dece == 0)
					{
						return result;
					}
					result = flush;
					stream.dece--;
					stream.decf++;
					stream.decm.need += stream.decc[stream.decd++] & 0xffL;
					// Only the low 32 bits of each value are compared.
					if ((int)stream.decm.CheckBuffer[0] != (int)stream.decm.need)
					{
						stream.decm.mode = 13;
						stream.deck = StringDecoder2.GetString(1580256451);
						stream.decm.marker = 5;
						break;
					}
					stream.decm.mode = 12;
					goto case 12;
				}

				case 12:
				{
					return 1;
				}

				case 13:
				{
					// Error mode persists: each later Decode returns -3 until Sync or ResetState
					// changes mode.
					return -3;
				}

				default:
				{
					return -2;
				}
			}
		}
	}

	internal int SetDictionary(CompressionStream stream, byte[] dictionary, int length)
	{
		int d = 0;
		int e = length;
		if (stream == null || stream.decm == null || stream.decm.mode != 6)
		{
			return -2;
		}
		// The dictionary is taken only if dyso over it with 1L returns the id held in deco; deco
		// is then set from dyso with 0L and no data.
		if (stream.decp.dyso(1L, dictionary, 0, length) != stream.deco)
		{
			return -3;
		}
		stream.deco = stream.decp.dyso(0L, null, 0, 0);
		// A dictionary at least as large as the window keeps only its last window size − 1 bytes:
		// windowBits 8 and length 300 give e = 255 and d = 45.
		if (e >= 1 << stream.decm.windowBits)
		{
			e = (1 << stream.decm.windowBits) - 1;
			d = length - e;
		}
		stream.decm.blocks.PutInput(dictionary, d, e);
		stream.decm.mode = 7;
		return 0;
	}

	internal int Sync(CompressionStream stream)
	{
		int i;
		int index;
		if (stream == null || stream.decm == null)
		{
			return -2;
		}
		// Entering error mode starts a fresh search. Header errors store marker 5, which is past
		// the loop bound, so the scan is skipped and -3 is returned.
		if (stream.decm.mode != 13)
		{
			stream.decm.mode = 13;
			stream.decm.marker = 0;
		}
		int available;
		if ((available = stream.dece) == 0)
		{
			return -5;
		}
		index = stream.decd;
		i = stream.decm.marker;
		while (available != 0 && i < 4)
		{
			if (stream.decc[index] == mark[i])
			{
				i++;
			}
			else if (stream.decc[index] != 0)
			{
				i = 0;
			}
			else
			{
				// A zero that breaks the match still counts toward a new 0,0 prefix: after 0,0,FF
				// (i = 3) a 0 gives i = 1, and after 0,0 (i = 2) a third 0 keeps i = 2.
				i = 4 - i;
			}
			index++;
			available--;
		}
		stream.decf += index - stream.decd;
		stream.decd = index;
		stream.dece = available;
		stream.decm.marker = i;
		if (i != 4)
		{
			return -3;
		}
		// ResetState clears both totals, so they are saved and put back; decoding then resumes at
		// block level, not at the header.
		long totalIn = stream.decf;
		long totalOut = stream.totalOut;
		ResetState(stream);
		stream.decf = totalIn;
		stream.totalOut = totalOut;
		stream.decm.mode = 7;
		return 0;
	}

	internal int GetAvailableBits(CompressionStream stream)
	{
		if (stream == null || stream.decm == null || stream.decm.blocks == null)
		{
			return -2;
		}
		return stream.decm.blocks.IsStoredBlock();
	}
}

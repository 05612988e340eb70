/// <summary>
/// Writes the context's CodecSettings as numbered entries, each only when it differs from its
/// default, and records byte counts. A null settings object writes nothing and leaves both counts
/// unchanged. When the context's formatter has items, Refresh adds an entry with the offset just
/// past the dictionary and then writes the formatter's list. Because the offset's own encoded size
/// adds to it, the size is recomputed until stable, throwing after five changes. Example: 106 bytes
/// give size 2 and offset 108, whose size 3 gives offset 109, which stays size 3. GetLastTicks
/// returns the dictionary length and GetWriteTicks the list length.
/// </summary>
internal sealed class StreamFrameWriter : CharStringWriter2, IRefreshable4
{
	private CodecSettings _settings;

	private ContextBase3 _context;

	private long _lastTicks;

	private long _writeTicks;

	public StreamFrameWriter(ContextBase3 context, StreamWrapper stream)
		: base(stream)
	{
		_context = context;
		_settings = context.GetHandler();
	}

	public void Refresh()
	{
		long start = Output.GetPosition();
		CodecSettings settings = _settings;
		if (settings == null)
		{
			return;
		}
		if (settings.GetFirstTable().Length != 0)
		{
			WriteDeltaArray(settings.GetFirstTable(), 6, false);
		}
		if (settings.GetSecondTable().Length != 0)
		{
			WriteDeltaArray(settings.GetSecondTable(), 7, false);
		}
		if (settings.GetThirdTable().Length != 0)
		{
			WriteDeltaArray(settings.GetThirdTable(), 8, false);
		}
		if (settings.GetFourthTable().Length != 0)
		{
			WriteDeltaArray(settings.GetFourthTable(), 9, false);
		}
		if (settings.GetRatio() != 0.039625)
		{
			WriteReal(settings.GetRatio(), 9, true);
		}
		if (settings.GetDepth() != 7)
		{
			WriteReal(settings.GetDepth(), 10, true);
		}
		if (settings.GetMinDepth() != 1)
		{
			WriteReal(settings.GetMinDepth(), 11, true);
		}
		if (settings.GetMaxDepth() != -1)
		{
			WriteInteger(settings.GetMaxDepth(), 10, false);
		}
		if (settings.GetLimit() != -1)
		{
			WriteInteger(settings.GetLimit(), 11, false);
		}
		if (settings.GetFifthTable().Length != 0)
		{
			WriteDeltaArray(settings.GetFifthTable(), 12, true);
		}
		if (settings.GetSixthTable().Length != 0)
		{
			WriteDeltaArray(settings.GetSixthTable(), 13, true);
		}
		if (settings.GetEnabled())
		{
			WriteBool(settings.GetEnabled(), 14, true);
		}
		if (settings.GetCount() != 0)
		{
			WriteInteger(settings.GetCount(), 17, true);
		}
		if (settings.GetTolerance() != 0.06)
		{
			WriteReal(settings.GetTolerance(), 18, true);
		}
		if (settings.GetIndex() != 0)
		{
			WriteInteger(settings.GetIndex(), 19, true);
		}
		if (settings.GetWidth() != 0)
		{
			WriteInteger(settings.GetWidth(), 20, false);
		}
		if (settings.GetHeight() != 0)
		{
			WriteInteger(settings.GetHeight(), 21, false);
		}
		if (_context.GetFormatter().GetCount() != 0)
		{
			long written = Output.GetPosition() - start;
			long offsetSize = GetEncodedSize(written);
			long offset = written + offsetSize;
			long nextSize = GetEncodedSize(offset);
			int attempts = 5;
			while (nextSize != offsetSize)
			{
				offsetSize = nextSize;
				offset = written + offsetSize;
				nextSize = GetEncodedSize(offset);
				attempts--;
				if (attempts == 0)
				{
					throw new FontFormatException(StringDecoder2.GetString(1580569345));
				}
			}
			WriteInteger(offset, 19, false);
			_lastTicks = Output.GetPosition() - start;
			long listStart = Output.GetPosition();
			ListWriter listWriter = new ListWriter(Output);
			listWriter.WriteList(_context.GetFormatter());
			_writeTicks = Output.GetPosition() - listStart;
		}
		else
		{
			_lastTicks = Output.GetPosition() - start;
		}
	}

	public long GetLastTicks()
	{
		return _lastTicks;
	}

	public long GetWriteTicks()
	{
		return _writeTicks;
	}

	private long GetEncodedSize(long value)
	{
		long size = 0L;
		if ((value > -1132 && value < -107) || (value > 107 && value < 1132))
		{
			size = 2L;
		}
		else if (value > -108 && value < 108)
		{
			size = 1L;
		}
		else
		{
			if ((value > -32769 && value < -1131) || (value > 1131 && value < 32768))
			{
				size = 3L;
			}
			else
			{
				size = 5L;
			}
		}
		return size + 1;
	}
}

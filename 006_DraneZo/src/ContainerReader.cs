/// <summary>
/// Parses a seekable source stream into a key-sorted dictionary of entries plus a header node, then
/// hands the entries, a sizing delegate, the header's cecl value and the output stream to the
/// inherited gmae. ReadEntries picks one of two parsers from the first value read and records the
/// length that GetLength returns.
/// </summary>
internal sealed class ContainerReader : zey
{
	protected xuj Source;

	private long length;

	public ContainerReader(xuj source, System.IO.Stream stream)
	{
		Source = source;
		// Kept in the inherited axvj field, which Serialize later passes to gmae.
		axvj = stream;
	}

	public override void Serialize()
	{
		ValueBase header;
		System.Collections.Generic.SortedDictionary<string, zfc> entries = ReadEntries(out header);
		zfd sizer = SizeProvider.CachedSizer;
		// The sizing delegate is built on first use and cached in a static field shared by every
		// reader.
		if (sizer == null)
		{
			sizer = new zfd(SizeProvider.Instance.ComputeSize);
			SizeProvider.CachedSizer = sizer;
		}
		gmae(entries, sizer, header.cecl(), axvj);
	}

	public long GetLength()
	{
		return length;
	}

	protected System.Collections.Generic.SortedDictionary<string, zfc> ReadEntries(out ValueBase header)
	{
		System.IO.Stream stream = Source.__nb94b4c6fd2ffd336e4dffff0();
		if (!stream.CanRead || !stream.CanSeek)
		{
			throw new mbv(StringTable2.GetString2(2122080979));
		}
		if (stream.Length == 0L)
		{
			throw new mbv(StringTable2.GetString2(2122081594));
		}
		// Set before the try block, so GetLength reports the source size even when parsing fails.
		length = stream.Length;
		try
		{
			stream.Seek(0L, System.IO.SeekOrigin.Begin);
			kcw reader = new kcw(Source);
			try
			{
				// The first unsigned 32-bit value selects the parser; any value other than the two
				// accepted tags falls through to the formatted exception below.
				uint num = reader.cvay();
				if (num != 2001684018u)
				{
					if (num == 2001684038u)
					{
						zje zje = new zje(reader, num);
						System.Collections.Generic.SortedDictionary<string, zfc> result = zje.__n3c34fed19dfb369d9d2c3cb0();
						header = zje.__n8c846e2f4cf23b70a4aa15ba();
						return result;
					}
				}
				else
				{
					UintValueNode valueNode = new UintValueNode();
					header = valueNode;
					valueNode.ceck(num);
					khd.cvtv(reader, valueNode);
					if (valueNode.cecl() == 1953784678)
					{
						throw new mbv(StringTable2.GetString2(2122081579));
					}
					return new orp(reader, valueNode).__n3c34fed19dfb369d9d2c3cb0();
				}
				throw new mbv(string.Format(StringTable2.GetString2(2122081629), num));
			}
			finally
			{
				((System.IDisposable)reader).Dispose();
			}
		}
		catch (System.Exception)
		{
			// Every failure inside the try, including the unknown-tag exception, becomes one mbv
			// with a fixed message; the stream checks above the try keep their own messages.
			throw new mbv(StringTable2.GetString2(2122081706));
		}
	}

	protected void ReadHook(kcw reader, uint tag, System.Collections.Generic.SortedDictionary<string, zfc> entries)
	{
	}

	protected void WriteHook(kcw reader, uint tag, System.Collections.Generic.SortedDictionary<string, zfc> entries)
	{
	}

	[System.Serializable]
	private sealed class SizeProvider
	{
		public static zfd CachedSizer;

		public static readonly SizeProvider Instance = new SizeProvider();

		/// <summary>
		/// Every entry is sized as 8, whatever its content.
		/// </summary>
		internal long ComputeSize(zfc entry)
		{
			return 8L;
		}
	}
}

/*
 * Holds a list of entries, each pairing a CertificateSource with an optional resource dictionary,
 * plus an optional header and a short version, and writes them to or reads them from streams. Both
 * Write and Read decide from the ReadContext whether a header is present. When an extra stream is
 * given, both pass the first entry's payload to WriteExtra. The shared Empty and EmptyWithHeader
 * instances stand for lists with no entries.
 */
using System;
using System.IO;
using System.Collections.Generic;


internal sealed partial class EncryptionOptions
{
	public sealed partial class LoadSettings
	{
		private short kind;

		private int maxEntries = 2147483647;
	}

	private readonly byte[] header;

	private readonly PageResources[] entries;

	private readonly short version;

	/// <summary>
	/// These shared zero-length arrays are returned by the copy methods for an empty list, so that
	/// case allocates nothing.
	/// </summary>
	private static readonly CertificateSource[] EmptySources;

	private static readonly PageResources[] EmptyEntries;

	public static readonly EncryptionOptions Empty;

	public static readonly EncryptionOptions EmptyWithHeader;

	public EncryptionOptions(CertificateSource[] sources)
		: this(null, ToEntries(sources))
	{
	}

	public EncryptionOptions(byte[] headerBytes, PageResources[] entryList)
		: this(0, headerBytes, entryList)
	{
	}

	/// <summary>
	/// Rejects, with ArgumentException, a header whose length bhlx refuses and an entry list that
	/// bhlu flags.
	/// </summary>
	public EncryptionOptions(short versionValue, byte[] headerBytes, PageResources[] entryList)
	{
		if (headerBytes != null && !BinaryHelper3.bhlx(headerBytes.Length))
		{
			throw new ArgumentException(StringTable.xjd(-301605426), StringTable.xjd(-301605586));
		}
		if (BinaryHelper3.bhlu(entryList))
		{
			throw new ArgumentException(StringTable.xjd(-301605605), StringTable.xjd(-301605519));
		}
		header = BinaryHelper3.bhlz(headerBytes);
		entries = entryList;
		version = versionValue;
	}

	/// <summary>
	/// The empty arrays must be assigned before Empty and EmptyWithHeader are built, because those
	/// constructors receive them; in the other order they would still be null.
	/// </summary>
	static EncryptionOptions()
	{
		EmptySources = new CertificateSource[0];
		EmptyEntries = new PageResources[0];
		Empty = new EncryptionOptions(EmptySources);
		EmptyWithHeader = new EncryptionOptions(BinaryHelper3.bhln, EmptyEntries);
	}

	/// <summary>
	/// Wraps each source in an entry with no resources, so Write emits the bhln blob for it when a
	/// header is present.
	/// </summary>
	private static PageResources[] ToEntries(CertificateSource[] sources)
	{
		if (BinaryHelper3.bhlu(sources))
		{
			throw new ArgumentException(StringTable.xjd(-301605605), StringTable.xjd(-301605522));
		}
		int count = sources.Length;
		PageResources[] result = new PageResources[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = new PageResources(sources[i], null);
		}
		return result;
	}

	public byte[] GetHeader()
	{
		return BinaryHelper3.bhlz(header);
	}

	public CertificateSource[] GetSources()
	{
		return CopySources();
	}

	public CertificateSource GetSource(int index)
	{
		return entries[index].GetDocument();
	}

	public PageResources GetEntry(int index)
	{
		return entries[index];
	}

	public PageResources[] GetEntries()
	{
		return CopyEntries();
	}

	public short GetVersion()
	{
		return version;
	}

	public int GetCount()
	{
		return entries.Length;
	}

	public bool IsEmpty()
	{
		return entries.Length == 0;
	}

	public void Write(ReadContext context, Stream output, Stream extraOutput)
	{
		bool hasHeader = BinaryHelper3.bhly(context);
		// Throws when the instance holds a header but the context wants none, or the reverse.
		if (header != null != hasHeader)
		{
			throw new InvalidOperationException();
		}
		if (hasHeader)
		{
			BinaryHelper3.bhlu(header, output);
		}
		int count = entries.Length;
		List<byte[]> payloads = new List<byte[]>(count);
		List<byte[]> resourceBlobs = (hasHeader ? new List<byte[]>(count) : null);
		long totalLength = 0L;
		for (int i = 0; i < count; i++)
		{
			PageResources entry = entries[i];
			CertificateSource source = entry.GetDocument();
			byte[] payload = source.aath();
			if (i == 0 && extraOutput != null)
			{
				WriteExtra(context, source, payload, extraOutput);
			}
			payloads.Add(payload);
			totalLength += payload.Length;
			// Each entry adds its payload length plus 3 and, with a header, its resource blob
			// length plus 2. For example, two 10-byte payloads without a header give 26.
			totalLength += 3;
			if (hasHeader)
			{
				IDictionary<int, byte[]> resources = entry.GetResources();
				byte[] blob = ((resources == null) ? BinaryHelper3.bhln : StreamUtil2.bnxx(resources));
				resourceBlobs.Add(blob);
				totalLength += blob.Length;
				totalLength += 2;
			}
		}
		// The total is written only with a header or when the version is not 2, and it is cast to
		// int when written.
		if (hasHeader || version != 2)
		{
			BinaryHelper3.bhlw(totalLength);
			BinaryHelper3.bhlw((int)totalLength, output);
		}
		for (int j = 0; j < count; j++)
		{
			BinaryHelper3.bhlw(payloads[j], output);
			if (hasHeader)
			{
				BinaryHelper3.bhlv(resourceBlobs[j], output);
			}
		}
	}

	public static EncryptionOptions Read(LoadSettings settings, ReadContext context, Stream input, Stream extraOutput)
	{
		bool hasHeader = BinaryHelper3.bhlx(context.mud().afnb());
		short kindValue = settings.bbxp();
		byte[] headerBytes = null;
		if (hasHeader)
		{
			headerBytes = BinaryHelper3.bhlz(input);
		}
		int length = BinaryHelper3.bhlw(input);
		// A zero length yields no entries. With a header of at least one byte, a new instance
		// keeps that header and the settings' kind; otherwise the shared EmptyWithHeader or Empty
		// is returned.
		if (length == 0)
		{
			if (hasHeader)
			{
				if (headerBytes.Length >= 1)
				{
					return new EncryptionOptions(kindValue, headerBytes, EmptyEntries);
				}
				return EmptyWithHeader;
			}
			return Empty;
		}
		byte[] data = BinaryHelper3.bhly(length, input);
		MemoryStream memoryStream = new MemoryStream(data, writable: false);
		IDictionary<int, byte[]> resources;
		KeyCombiner combiner = context.mub();
		// At least one entry is always allowed; reaching the limit with data left throws
		// ShortCodeException with code 80.
		int maxCount = Math.Max(1, settings.bbxq());
		List<PageResources> list = new List<PageResources>();
		while (memoryStream.Position < memoryStream.Length)
		{
			if (list.Count >= maxCount)
			{
				throw new ShortCodeException((short)80, StringTable.xjd(-301605541) + maxCount + StringTable.xjd(-301355198));
			}
			byte[] payload;
			if (hasHeader || kindValue != 2)
			{
				payload = BinaryHelper3.bhlw(memoryStream, 1);
			}
			else
			{
				// Without a header and with kind 2, the whole block is one payload; seeking by its
				// length from position 0 ends the loop after a single entry.
				payload = data;
				memoryStream.Seek(length, SeekOrigin.Current);
			}
			CertificateSource source = combiner.lmm(kindValue, payload);
			if (list.Count < 1 && extraOutput != null)
			{
				WriteExtra(context, source, payload, extraOutput);
			}
			resources = null;
			if (hasHeader)
			{
				byte[] blob = BinaryHelper3.bhma(memoryStream);
				resources = StreamUtil2.bnxx(11, blob);
			}
			list.Add(new PageResources(source, resources));
		}
		PageResources[] result = new PageResources[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			result[i] = list[i];
		}
		return new EncryptionOptions(kindValue, headerBytes, result);
	}

	private static void WriteExtra(ReadContext context, CertificateSource source, byte[] payload, Stream output)
	{
		byte[] bytes = BinaryHelper3.bhlu(context, source, payload);
		if (bytes != null && bytes.Length != 0)
		{
			output.Write(bytes, 0, bytes.Length);
		}
	}

	private CertificateSource[] CopySources()
	{
		int count = entries.Length;
		if (count == 0)
		{
			return EmptySources;
		}
		CertificateSource[] result = new CertificateSource[count];
		for (int i = 0; i < count; i++)
		{
			result[i] = entries[i].GetDocument();
		}
		return result;
	}

	/// <summary>
	/// Builds a new array on every call except when the list is empty, so changing the returned
	/// array leaves this instance's list as it was.
	/// </summary>
	private PageResources[] CopyEntries()
	{
		int count = entries.Length;
		if (count == 0)
		{
			return EmptyEntries;
		}
		PageResources[] result = new PageResources[count];
		Array.Copy(entries, 0, result, 0, count);
		return result;
	}
}

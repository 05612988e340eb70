/*
 * Holds a non-empty list of entries and, optionally, a parallel list of byte payloads, and writes
 * them as length-prefixed sections. WriteTo and Read handle that layout, and Read always produces
 * a bundle with payloads. WriteRecords and ComputeRecordsLength work on a RecordTable instead:
 * ComputeRecordsLength returns the body size plus two, and WriteRecords subtracts two from
 * PayloadLength to get the body size it writes and then checks.
 */
using System.Collections.Generic;

internal sealed class Bundle
{
	/// <summary>
	/// Parallel arrays read by WriteRecords, where record i is encoded with Sources[i].
	/// PayloadLength counts two bytes beyond the record body.
	/// </summary>
	internal sealed class RecordTable
	{
		internal readonly IDataPayload[] Records;

		internal readonly short[] Codes;

		internal readonly Decoder[] Sources;

		internal int PayloadLength;

		internal RecordTable(IDataPayload[] records, short[] codes, Decoder[] sources, int payloadLength)
		{
			Records = records;
			Codes = codes;
			Sources = sources;
			PayloadLength = payloadLength;
		}
	}

	internal sealed class RecordEntry
	{
		internal readonly int Index;

		internal readonly IDataPayload Record;

		internal readonly short[] Codes;

		internal readonly Decoder Source;

		internal RecordEntry(int index, IDataPayload record, short[] codes, Decoder source)
		{
			Index = index;
			Record = record;
			Codes = codes;
			Source = source;
		}
	}

	private readonly IList<baf> entries;

	private readonly IList<byte[]> payloads;

	private readonly int sectionLength;

	public Bundle(IList<baf> entries)
		: this(entries, (IList<byte[]>)null, -1)
	{
	}

	/// <summary>
	/// Keeps three rules: at least one entry, as many payloads as entries when payloads exist, and
	/// a non-negative section length exactly when payloads exist. The public constructor passes
	/// null and -1, which meets the last rule.
	/// </summary>
	private Bundle(IList<baf> entries, IList<byte[]> payloads, int sectionLength)
	{
		if (entries == null || entries.Count < 1)
		{
			throw new System.ArgumentException(StringTable.xjd(-301647865), StringTable.xjd(-301647775));
		}
		if (payloads != null && entries.Count != payloads.Count)
		{
			throw new System.ArgumentException(StringTable.xjd(-301647778), StringTable.xjd(-301647450));
		}
		if ((payloads != null) != sectionLength >= 0)
		{
			throw new System.ArgumentException(StringTable.xjd(-301647469), StringTable.xjd(-301647378));
		}
		this.entries = entries;
		this.payloads = payloads;
		this.sectionLength = sectionLength;
	}

	public IList<byte[]> GetPayloads()
	{
		return payloads;
	}

	public int GetSectionLength()
	{
		return sectionLength;
	}

	public IList<baf> GetEntries()
	{
		return entries;
	}

	/// <summary>
	/// Compares with the argument's Equals and returns the first matching index, or -1. A null
	/// argument throws NullReferenceException.
	/// </summary>
	public int IndexOf(baf entry)
	{
		for (int i = 0; i < entries.Count; i++)
		{
			if (entry.Equals((object)entries[i]))
			{
				return i;
			}
		}
		return -1;
	}

	public void WriteTo(System.IO.Stream output)
	{
		int entriesLength = 0;
		foreach (baf entry in entries)
		{
			entriesLength += entry.xnx();
		}
		BinaryHelper3.bhlv(entriesLength);
		BinaryHelper3.bhlv(entriesLength, output);
		foreach (baf entry2 in entries)
		{
			entry2.xnx(output);
		}
		if (payloads == null)
		{
			return;
		}
		// Each payload adds one to its length, so two 32-byte payloads give a section length of
		// 66.
		int payloadsLength = 0;
		foreach (byte[] item in payloads)
		{
			payloadsLength += 1 + item.Length;
		}
		BinaryHelper3.bhlv(payloadsLength);
		BinaryHelper3.bhlv(payloadsLength, output);
		foreach (byte[] item2 in payloads)
		{
			BinaryHelper3.bhlu(item2, output);
		}
	}

	internal static void WriteRecords(System.IO.Stream output, em provider, IStreamWriter writer, RecordTable table)
	{
		IDataPayload[] records = table.Records;
		Decoder[] sources = table.Sources;
		// Only the body length goes into the prefix, and it is also the figure the written records
		// must add up to.
		int expectedLength = table.PayloadLength - 2;
		BinaryHelper3.bhlv(expectedLength);
		BinaryHelper3.bhlv(expectedLength, output);
		int writtenLength = 0;
		for (int i = 0; i < records.Length; i++)
		{
			IDataPayload record = records[i];
			Decoder source = sources[i];
			// Each record is written into a fresh block sized from its key length. The block is
			// read back whole and encoded with that record's source.
			int keyLength = KeyLength.brkj(record.Length());
			IBlockStream2 block = provider.lmt(keyLength);
			writer.Attach((System.IO.Stream)(object)new ewj(block));
			byte[] data = block.ReadAll();
			byte[] encoded = BinaryHelper3.bhlu(provider, true, keyLength, source, data);
			writtenLength += 1 + encoded.Length;
			BinaryHelper3.bhlu(encoded, output);
		}
		// This check runs after every record has been written, so a mismatch leaves the stream
		// already holding the output.
		if (expectedLength != writtenLength)
		{
			throw new ShortCodeException((short)80);
		}
	}

	/// <summary>
	/// Sizes the records without encoding them. For example, two records whose brkl result is 48
	/// give a total of 98 and return 100.
	/// </summary>
	internal static int ComputeRecordsLength(IDataPayload[] records)
	{
		int total = 0;
		for (int i = 0; i < records.Length; i++)
		{
			int keyLength = KeyLength.brkj(records[i].Length());
			total += 1 + KeyLength.brkl(keyLength);
		}
		BinaryHelper3.bhlv(total);
		return 2 + total;
	}

	public static Bundle Read(System.IO.Stream input)
	{
		System.Collections.Generic.List<baf> list = new System.Collections.Generic.List<baf>();
		int entriesLength = BinaryHelper3.bhlv(input);
		if (entriesLength < 7)
		{
			throw new ShortCodeException((short)50);
		}
		System.IO.MemoryStream entriesStream = new System.IO.MemoryStream(BinaryHelper3.bhly(entriesLength, input), writable: false);
		try
		{
			// The do-while parses at least one entry, then keeps going until the buffered section
			// is used up.
			do
			{
				baf item = baf.xny((System.IO.Stream)(object)entriesStream);
				list.Add(item);
			}
			while (entriesStream.Position < entriesStream.Length);
		}
		finally
		{
			((System.IO.Stream)entriesStream).Dispose();
		}
		System.Collections.Generic.List<byte[]> list2 = new System.Collections.Generic.List<byte[]>();
		int payloadsLength = BinaryHelper3.bhlv(input);
		if (payloadsLength < 33)
		{
			throw new ShortCodeException((short)50);
		}
		System.IO.MemoryStream payloadsStream = new System.IO.MemoryStream(BinaryHelper3.bhly(payloadsLength, input), writable: false);
		try
		{
			do
			{
				byte[] item2 = BinaryHelper3.bhlu((System.IO.Stream)(object)payloadsStream, 32);
				list2.Add(item2);
			}
			while (payloadsStream.Position < payloadsStream.Length);
		}
		finally
		{
			((System.IO.Stream)payloadsStream).Dispose();
		}
		// The bundle's section length is the payload prefix value plus two, the same form
		// ComputeRecordsLength returns.
		return new Bundle((System.Collections.Generic.IList<baf>)list, (System.Collections.Generic.IList<byte[]>)list2, 2 + payloadsLength);
	}
}

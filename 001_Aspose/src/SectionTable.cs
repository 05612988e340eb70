/*
 * Holds a key and descriptor lists in one of two layouts and writes them to a stream. One layout
 * uses a byte-array key with descriptor lists; the other uses a short-array key with optional
 * descriptors. The public constructors choose the layout and check the key length. Write first
 * confirms that the protection type agrees with the stored layout. It then writes either a
 * dictionary-based block or a word key followed by length-prefixed integrity entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SectionTable
{
	private readonly byte[] binaryKey;
	private readonly short[] wordKey;
	private readonly IList<Codec> protectionDescriptors;
	private readonly IList<Codec> passwordProtectionDescriptors;
	private readonly IList<ConfigDefaults> dataIntegrityAlgorithms;
	public SectionTable(short[] wordKey, IList<Codec> protectionDescriptorArray, IList<ConfigDefaults> dataIntegrityAlgorithms)
		: this(null, wordKey, protectionDescriptorArray, null, dataIntegrityAlgorithms)
	{
	}
	/// <summary>
	/// The byte-key form requires the first descriptor list; a null list throws ShortCodeException
	/// with code 80.
	/// </summary>
	public SectionTable(byte[] binaryKey, IList<Codec> agileProtectionDescriptorArray, IList<Codec> agilePasswordProtectionDescriptorArray, IList<ConfigDefaults> agileDataIntegrityAlgorithms)
		: this(binaryKey, null, SectionTable.RequireList(agileProtectionDescriptorArray, 80), agilePasswordProtectionDescriptorArray, agileDataIntegrityAlgorithms)
	{
	}
	/// <summary>
	/// A present key whose length BinaryHelper3.bhlx rejects throws ArgumentException. An empty
	/// short key is rejected too.
	/// </summary>
	private SectionTable(byte[] binaryKey, short[] wordKey, IList<Codec> protectionDescriptorArray, IList<Codec> agilePasswordProtectionDescriptorArray, IList<ConfigDefaults> dataIntegrityAlgorithms)
	{
		if (binaryKey != null && !BinaryHelper3.bhlx(binaryKey.Length))
		{
			throw new ArgumentException(StringTable.xjd(-301605426), StringTable.xjd(-301608313));
		}
		if (wordKey != null && (wordKey.Length < 1 || !BinaryHelper3.bhlx(wordKey.Length)))
		{
			throw new ArgumentException(StringTable.xjd(-301608196), StringTable.xjd(-301608235));
		}
		this.binaryKey = BinaryHelper3.bhlz(binaryKey);
		this.wordKey = wordKey;
		this.protectionDescriptors = protectionDescriptorArray;
		this.passwordProtectionDescriptors = agilePasswordProtectionDescriptorArray;
		this.dataIntegrityAlgorithms = dataIntegrityAlgorithms;
	}
	private static IList<Codec> RequireList(IList<Codec> list, short errcode)
	{
		if (list == null)
		{
			throw new ShortCodeException(errcode, StringTable.xjd(-301608254));
		}
		return list;
	}
	public byte[] CloneData()
	{
		return BinaryHelper3.bhlz(this.binaryKey);
	}
	public short[] GetShortValues()
	{
		return this.wordKey;
	}
	public IList<Codec> GetFirstList()
	{
		return this.protectionDescriptors;
	}
	public IList<Codec> GetSecondList()
	{
		return this.passwordProtectionDescriptors;
	}
	public IList<ConfigDefaults> GetEntries()
	{
		return this.dataIntegrityAlgorithms;
	}
	public bool Matches(byte[] binaryKey)
	{
		return ArrayCopier.acro(this.binaryKey, binaryKey);
	}
	public void Write(ReadContext protectionType, Stream stream)
	{
		CellFill fill = protectionType.mui();
		bool hasDescriptors = BinaryHelper3.bhlw(fill);
		bool isBinary = BinaryHelper3.bhlx(fill);
		// Throws on any mismatch. The binary flag must match which key is stored, and descriptor
		// presence must match hasDescriptors. The second descriptor list is allowed only in the
		// binary layout.
		if (isBinary != (this.binaryKey != null) || isBinary != (this.wordKey == null) || hasDescriptors != (this.protectionDescriptors != null) || (!isBinary && this.passwordProtectionDescriptors != null))
		{
			throw new InvalidOperationException();
		}
		if (isBinary)
		{
			BinaryHelper3.bhlu(this.binaryKey, stream);
			// The descriptor lists and integrity entries are merged into one dictionary through
			// hap and written as one value after the key.
			Dictionary<int, byte[]> dictionary = new Dictionary<int, byte[]>();
			hap.bggj(dictionary, this.protectionDescriptors);
			if (this.passwordProtectionDescriptors != null)
			{
				hap.bggk(dictionary, this.passwordProtectionDescriptors);
			}
			if (this.dataIntegrityAlgorithms != null)
			{
				hap.bggj(dictionary, this.dataIntegrityAlgorithms);
			}
			BinaryHelper3.bhlv(StreamUtil2.bnxx(dictionary), stream);
			return;
		}
		BinaryHelper3.bhlv(this.wordKey, stream);
		if (hasDescriptors)
		{
			BinaryHelper3.bhlu(this.protectionDescriptors, stream);
		}
		// With no integrity entries, a single zero takes the place of the total length.
		if (this.dataIntegrityAlgorithms == null || this.dataIntegrityAlgorithms.Count < 1)
		{
			BinaryHelper3.bhlv(0, stream);
			return;
		}
		List<byte[]> list = new List<byte[]>(this.dataIntegrityAlgorithms.Count);
		// Each entry counts its bytes plus 2, so entries of 10 and 14 bytes give 28. The total is
		// written before the entries.
		int total = 0;
		foreach (ConfigDefaults algorithm in this.dataIntegrityAlgorithms)
		{
			byte[] bytes = algorithm.ToBytesOf(StringTable.xjd(-301979465));
			list.Add(bytes);
			total += bytes.Length + 2;
		}
		BinaryHelper3.bhlv(total);
		BinaryHelper3.bhlv(total, stream);
		foreach (byte[] entry in list)
		{
			BinaryHelper3.bhlv(entry, stream);
		}
	}
}

/*
 * Parses a TrueType cmap table from a big-endian reader into character-encoding subtables, grouped
 * under a "platform-encoding" key. The constructor reads the version and the encoding records,
 * seeking to each subtable and back, and loads only the formats it recognizes. FindPrimary chooses
 * the preferred subtable, which both Apply and Write rely on; Apply falls back to the first stored
 * subtable. Populate refills or adds a format 4 subtable. Write emits a cmap holding just the
 * primary subtable.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class LookupSet : SerializerBase
{
	/// <summary>
	/// Pairs a subtable with its platform and encoding IDs and, after Encode, with its serialized
	/// bytes.
	/// </summary>
	private sealed class LookupRecord
	{
		public ushort PlatformId;

		public ushort EncodingId;

		/// <summary>
		/// Callers in this file pass the subtable format number here (the read type, or 4). Write
		/// computes byte offsets separately.
		/// </summary>
		public int Offset;

		public byte[] Data;

		public uint DataLength;

		public CharEncoder Subtable;

		public LookupRecord(ushort platformID, ushort encodingID, int offset, SerializerBase parent)
		{
			PlatformId = platformID;
			EncodingId = encodingID;
			Offset = offset;
			// Every caller in this file replaces this default table through an object initializer.
			Subtable = new CmapFormat4Table(platformID, encodingID, parent);
		}

		/// <summary>
		/// Serializes the subtable and caches both the bytes and their length. Write needs the
		/// length to compute the next offset before any data is written.
		/// </summary>
		public void Encode()
		{
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				BinaryPacker packer = new BinaryPacker(memoryStream);
				Subtable.OnSegmentEnd(packer);
				memoryStream.Flush();
				memoryStream.Position = 0L;
				Data = memoryStream.ToArray();
				DataLength = (uint)Data.Length;
			}
			finally
			{
				((IDisposable)memoryStream).Dispose();
			}
		}
	}

	private string keyFormat = "{0}-{1}";

	private Dictionary<string, List<LookupRecord>> records = new Dictionary<string, List<LookupRecord>>();

	public LookupSet(ReaderAdapter sr)
	{
		// Offsets in the encoding records are relative to the start of the cmap table, so that
		// position is captured before anything is read.
		int baseOffset = (int)sr.GetBaseStream().Position;
		if (sr.ReadBigEndianUInt16() != 0)
		{
			throw new InvalidOperationException("Unsupported cmap table version.");
		}
		int count = sr.ReadBigEndianUInt16();
		for (int i = 0; i < count; i++)
		{
			ushort platformID = sr.ReadBigEndianUInt16();
			ushort encodingID = sr.ReadBigEndianUInt16();
			int offset = sr.ReadBigEndianInt32();
			// Each encoding record is 8 bytes: two UInt16 IDs and an Int32 offset. The position
			// after the record is saved so reading resumes there after the seek.
			int oldPos = (int)sr.GetBaseStream().Position;
			sr.GetBaseStream().Position = baseOffset + offset;
			ushort type = sr.ReadBigEndianUInt16();
			// For formats above 6, one more UInt16 after the format number is skipped before Load
			// reads on. In the TrueType layout this is the reserved field of formats 8, 10 and 12.
			if (type > 6)
			{
				sr.ReadBigEndianUInt16();
			}
			CharEncoder encoder = null;
			switch (type)
			{
			case 2:
				encoder = new CmapFormat2Subtable(platformID, encodingID, this);
				break;
			case 4:
				// Format 4 is kept only for platform 0, or for platform 3 with encoding 0 or 1.
				// Format 5, other format 4 records and unlisted formats such as 0 produce no
				// encoder.
				if (platformID == 0 || (platformID == 3 && (encodingID == 1 || encodingID == 0)))
				{
					encoder = new CmapFormat4Table(platformID, encodingID, this);
				}
				break;
			case 6:
				encoder = new CharacterMap3(platformID, encodingID, this);
				break;
			case 10:
				encoder = new CharacterGlyphMap(platformID, encodingID, this);
				break;
			case 12:
				encoder = new CharMapSubtable(platformID, encodingID, this);
				break;
			case 5:
				break;
			}
			if (encoder != null)
			{
				encoder.Load(sr);
				LookupRecord item = new LookupRecord(platformID, encodingID, type, this)
				{
					Subtable = encoder
				};
				string key = BuildKey(platformID, encodingID);
				// Several subtables can share a platform/encoding pair, so each key maps to a list
				// kept in file order.
				if (!records.ContainsKey(key))
				{
					records[key] = new List<LookupRecord>();
				}
				records[key].Add(item);
			}
			// Returns the reader to the next encoding record whether or not this subtable was
			// loaded.
			sr.GetBaseStream().Position = oldPos;
		}
		// Throws when nothing was stored, for example a cmap that contains only format 0
		// subtables.
		if (records.Count == 0)
		{
			throw new InvalidOperationException("The font cmap requires Format 0 table.");
		}
	}

	/// <summary>
	/// Returns an empty array, never null, for an unknown pair. Otherwise it returns all subtables
	/// of that pair in insertion order.
	/// </summary>
	public CharEncoder[] GetSubtables(ushort platformID, ushort encodingID)
	{
		string key = BuildKey(platformID, encodingID);
		if (!records.ContainsKey(key))
		{
			return new CharEncoder[0];
		}
		List<LookupRecord> entries = records[key];
		List<CharEncoder> subtables = new List<CharEncoder>();
		foreach (LookupRecord item in entries)
		{
			subtables.Add(item.Subtable);
		}
		return subtables.ToArray();
	}

	/// <summary>
	/// Tries the primary subtable first, then the first stored one. If neither exists, it returns
	/// an empty SymbolMap flagged by whether a 3/0 subtable exists.
	/// </summary>
	internal SymbolMap Apply(PackedTable table)
	{
		CharEncoder encoder = FindPrimary();
		if (encoder != null)
		{
			return encoder.Map(table);
		}
		encoder = FindFirst();
		if (encoder != null)
		{
			return encoder.Map(table);
		}
		return new SymbolMap(HasVerticalSubtables());
	}

	/// <summary>
	/// A primary CmapFormat4Table is loaded in place; otherwise a new 3/1 table is added.
	/// </summary>
	internal void Populate(SortedList<int, int> charToSize)
	{
		CharEncoder primary = FindPrimary();
		if (primary is CmapFormat4Table)
		{
			((CmapFormat4Table)primary).LoadFromSortedList(charToSize);
			return;
		}
		// Builds a new 3/1 format 4 table from the map and appends it under key "3-1", creating
		// the list if needed.
		CmapFormat4Table table = new CmapFormat4Table(3, 1, this);
		table.LoadFromSortedList(charToSize);
		LookupRecord item = new LookupRecord(3, 1, 4, this)
		{
			Subtable = table
		};
		string key = BuildKey(3, 1);
		if (!records.ContainsKey(key))
		{
			records[key] = new List<LookupRecord>();
		}
		records[key].Add(item);
	}

	/// <summary>
	/// Major versions 0 and 2, and major 3 with minor 10 or 4, are appended as candidates. Major 3
	/// with minor 0 or 1 is inserted first and stops the search; all other versions are ignored.
	/// For example, meeting 0/3 and then 3/1 gives [3/1, 0/3], so the 3/1 subtable is returned.
	/// Returns null when nothing qualifies.
	/// </summary>
	public CharEncoder FindPrimary()
	{
		List<CharEncoder> candidates = new List<CharEncoder>();
		bool found = false;
		foreach (string key in records.Keys)
		{
			foreach (LookupRecord item2 in records[key])
			{
				CharEncoder candidate = item2.Subtable;
				switch (candidate.GetMajorVersion())
				{
				case 0:
					candidates.Add(candidate);
					break;
				case 2:
					candidates.Add(candidate);
					break;
				case 3:
					if (candidate.GetMinorVersion() == 0)
					{
						candidates.Insert(0, candidate);
						found = true;
					}
					else if (candidate.GetMinorVersion() == 1)
					{
						candidates.Insert(0, candidate);
						found = true;
					}
					else if (candidate.GetMinorVersion() == 10)
					{
						candidates.Add(candidate);
					}
					else if (candidate.GetMinorVersion() == 4)
					{
						candidates.Add(candidate);
					}
					break;
				}
				// This flag breaks both loops, so a later 3/0 or 3/1 subtable cannot displace the
				// first one found.
				if (found)
				{
					break;
				}
			}
			if (found)
			{
				break;
			}
		}
		if (candidates.Count > 0)
		{
			return candidates[0];
		}
		return null;
	}

	/// <summary>
	/// Ignores versions and returns the first subtable of the first non-empty list, in dictionary
	/// enumeration order.
	/// </summary>
	public CharEncoder FindFirst()
	{
		foreach (KeyValuePair<string, List<LookupRecord>> item in records)
		{
			List<LookupRecord> value = item.Value;
			if (value.Count == 0)
			{
				continue;
			}
			return value[0].Subtable;
		}
		return null;
	}

	/// <summary>
	/// Writes version 0, a single encoding record for the primary subtable and then its bytes.
	/// Nothing is written when there is no primary subtable.
	/// </summary>
	internal override void Write(BinaryPacker packer)
	{
		CharEncoder primary = FindPrimary();
		if (primary != null)
		{
			LookupRecord[] entries = new LookupRecord[1] { FindRecord(primary) };
			packer.WriteInt16(0);
			packer.WriteInt16(entries.Length);
			int dataOffset = 0;
			for (int i = 0; i < entries.Length; i++)
			{
				// Encode has to run inside this loop because this entry's DataLength feeds the
				// offset of the next one.
				entries[i].Encode();
				packer.WriteInt16(entries[i].PlatformId);
				packer.WriteInt16(entries[i].EncodingId);
				// Data starts after the 4-byte header plus 8 bytes per record. With one record the
				// offset is 4 + 8 + 0 = 12.
				int recordOffset = 4 + entries.Length * 8 + dataOffset;
				packer.WriteInt32(recordOffset);
				dataOffset += (int)entries[i].DataLength;
			}
			for (int j = 0; j < entries.Length; j++)
			{
				packer.WriteBytes(entries[j].Data, 0, entries[j].Data.Length);
			}
		}
	}

	private LookupRecord FindRecord(CharEncoder cmap)
	{
		foreach (string key in records.Keys)
		{
			foreach (LookupRecord item in records[key])
			{
				// Compares by reference, so it finds the exact record whose subtable FindPrimary
				// returned.
				if ((object)item.Subtable == cmap)
				{
					return item;
				}
			}
		}
		return null;
	}

	internal bool HasVerticalSubtables()
	{
		// True when at least one subtable is stored under platform 3, encoding 0.
		return GetSubtables(3, 0).Length != 0;
	}

	private string BuildKey(ushort platformID, ushort encodingID)
	{
		// Keys take the form "3-1". Every insert and lookup goes through this method, so they
		// always agree.
		return string.Format(keyFormat, platformID, encodingID);
	}
}

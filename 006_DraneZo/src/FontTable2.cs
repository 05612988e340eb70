/*
 * Reads and rebuilds a binary table made of a versioned header, records (a 4-character tag plus
 * two ushorts) and typed entries reached through an offset table. Every public getter calls Load()
 * before it reads the fields that LoadFrom fills. LoadFrom reads the header, then ReadRecords and
 * ReadEntries, and ReadEntry picks the entry class from a leading type word. The mutators and the
 * copy method mark the table dirty. Serialize then re-encodes it with GetRecordBytes and
 * GetEntryBytes; otherwise it leaves the work to the base class. Entries hold a font so names can
 * be resolved as resource text.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Таблица шрифта: заголовок, записи с тегами и типизированные элементы. Читает и записывает свой двоичный формат
/// </summary>
internal sealed partial class FontTable2 : DataBlock7
{
	private ushort majorVersion;
	private ushort minorVersion;
	private ushort code;
	private List<TableRecord> records = new List<TableRecord>();
	private List<TableEntry> entries = new List<TableEntry>();
	/// <summary>
	/// Record stride in bytes. A load replaces it with the header value, but Serialize always
	/// writes 8, because GetRecordBytes emits a 4-character tag and two ushorts per record.
	/// </summary>
	private ushort recordSize = 8;

	internal FontTable2(FallbackChainNode container, uint tag, uint offset, uint length) : base(container, tag, offset, length)
	{
	}
	internal FontTable2(ComponentRegistry3 registry, OpenTypeFont font) : base(registry, font)
	{
	}
	public static string GetTableTag()
	{
		return StringDecoder2.GetString(1580468894);
	}
	public ushort GetCode()
	{
		// The array getters return fresh copies, so editing a returned array does not change the
		// table.
		Load();
		return code;
	}
	public string GetCodeName()
	{
		Load();
		// Returns null when the font has no panel; otherwise code is looked up as a resource id.
		if (GetContainer().GetFont().GetTables().GetPanel() != null)
			return GetContainer().GetFont().GetTables().GetPanel().GetResourceText((ResourceTable3.ResourceId)code);
		else
			return null;
	}
	public ushort GetRecordCount()
	{
		Load();
		return (ushort)records.Count;
	}
	public ushort GetEntryCount()
	{
		Load();
		return (ushort)entries.Count;
	}
	public TableRecord[] GetRecords()
	{
		Load();
		return records.ToArray();
	}
	public TableEntry[] GetEntries()
	{
		Load();
		return entries.ToArray();
	}
	internal override void LoadFrom(BigEndianReader reader)
	{
		base.LoadFrom(reader);
		// When GetOwnsSource() is true, only the base load runs and the parsed lists are left as
		// they are. Serialize then always rebuilds from them.
		if (GetOwnsSource())
			return;
		// The header is read at the position GetLength() returns, and ReadRecords and ReadEntries
		// add their offsets to that same base.
		reader.Seek(GetLength());
		majorVersion = reader.ReadUInt16();
		minorVersion = reader.ReadUInt16();
		recordSize = reader.ReadUInt16();
		ushort recordCount = reader.ReadUInt16();
		uint recordsOffset = reader.ReadUInt32();
		ushort entryCount = reader.ReadUInt16();
		uint entriesOffset = reader.ReadUInt32();
		// The code word is read only for versions other than 1.0; for 1.0 the field keeps its
		// current value.
		if (majorVersion != 1 || minorVersion != 0)
			code = reader.ReadUInt16();
		// Entries without any record are rejected. For example, recordCount 0 with entryCount 2
		// throws Error3001, which carries both counts.
		if (entryCount > 0 && recordCount <= 0)
			throw ExceptionHelper2.ajoh(ErrorInfo5.Create(ErrorCodes.Error3001.GetCode(), ErrorCodes.Error3001.GetMessage(), new object[] { recordCount, entryCount }));
		ReadRecords(recordsOffset, recordCount, recordSize, reader);
		ReadEntries(entryCount, entriesOffset, reader);
	}
	internal override void Serialize(out byte[] dataBytes, out uint entityType, out uint entityLength)
	{
		// The table is re-encoded only when it owns its source or has changed; otherwise the base
		// implementation serializes it.
		if (GetOwnsSource() || IsDirty())
		{
			using (MemoryStream memoryStream = new MemoryStream())
			using (FontWriter3 bo = new FontWriter3(memoryStream, true))
			{
				// Both byte blocks are built first, because the record block's length sets the
				// entries offset written into the header.
				byte[] recordBytes = GetRecordBytes();
				ushort[] offsets;
				byte[] entryBytes = GetEntryBytes(out offsets);
				bo.WriteUInt16(majorVersion);
				bo.WriteUInt16(minorVersion);
				bo.WriteUInt16((ushort)8);
				bo.WriteUInt16((ushort)records.Count);
				// The header written here is 20 bytes (six ushorts and two 4-byte offsets), so the
				// records start right after it.
				uint recordsOff = 20u;
				// Example: 3 records take 24 bytes, so the entry zone starts at 20 + 24 = 44.
				uint entriesOff = (uint)(recordsOff + recordBytes.Length);
				bo.WriteTag(recordsOff);
				bo.WriteUInt16((ushort)entries.Count);
				bo.WriteTag(entriesOff);
				// code is written for every version, while LoadFrom reads it back only for
				// versions other than 1.0. The explicit offsets still locate both zones either
				// way.
				bo.WriteUInt16(code);
				bo.WriteBytes(recordBytes);
				// The entry zone opens with the offset table and is followed by the entry bodies
				// those offsets point into.
				foreach (var ofset in offsets)
					bo.WriteUInt16(ofset);
				bo.WriteBytes(entryBytes);
				FinishWrite(bo, memoryStream, out dataBytes, out entityType, out entityLength);
				return;
			}
		}
		base.Serialize(out dataBytes, out entityType, out entityLength);
	}
	/// <summary>
	/// Copies another FontTable2 into this one. A null argument is ignored, and any other block
	/// type throws CipherException naming this table's tag.
	/// </summary>
	internal override void __n13c259144b9684caed529411(DataBlock7 b)
	{
		if (b == null)
			return;
		FontTable2 source = b as FontTable2;
		if (source == null)
			throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { GetTableTag() }));
		// source.GetCode() runs first and loads the source, so the version fields and records read
		// directly afterwards are already filled.
		code = source.GetCode();
		majorVersion = source.majorVersion;
		minorVersion = source.minorVersion;
		records.Clear();
		foreach (var record in source.records)
			records.Add(new TableRecord(record.GetTag(), record.GetOffset(), record.GetLength()));
		entries.Clear();
		// Entries are cloned, so the two tables never share entry objects.
		foreach (var entry in source.GetEntries())
			entries.Add(entry.Clone());
		// Marking the table dirty makes Serialize encode the copied data instead of deferring to
		// the base class.
		SetDirty(true);
	}
	private void ReadRecords(uint recordsOffset, ushort count, ushort size, BigEndianReader reader)
	{
		if (count == 0)
			return;
		// Example: size 8 and count 3 need 24 bytes from begin; with fewer bytes, Error3002 is
		// thrown.
		long begin = GetLength() + recordsOffset;
		if (reader.GetLength() - begin < size * count)
			throw ExceptionHelper2.ajoh(ErrorCodes.Error3002);
		for (var i = 0; i < count; i++)
		{
			// Seeking by the header's stride skips any bytes beyond the 8 read here when size is
			// larger than 8.
			reader.Seek(begin + i * size);
			string tag = reader.ReadAscii(4);
			ushort offset = reader.ReadUInt16();
			ushort length = reader.ReadUInt16();
			records.Add(new TableRecord(tag, offset, length));
		}
	}
	private void ReadEntries(ushort count, uint entriesOffset, BigEndianReader reader)
	{
		if (count == 0)
			return;
		// A zero entries offset while entries are declared is rejected with Error3004.
		if (entriesOffset == 0)
			throw ExceptionHelper2.ajoh(ErrorCodes.Error3004);
		long zoneStart = GetLength() + entriesOffset;
		if (reader.GetLength() - zoneStart < count * 2)
			throw ExceptionHelper2.ajoh(ErrorCodes.Error3002);
		// All offsets are read first, relative to zoneStart, and each entry is then located by its
		// own offset, so the bodies can appear in any order.
		ushort[] offsets = new ushort[count];
		reader.Seek(zoneStart);
		for (var i = 0; i < count; i++)
		{
			offsets[i] = reader.ReadUInt16();
		}
		for (var i = 0; i < count; i++)
		{
			// At least the 2-byte type word must remain at each target; otherwise Error3003 is
			// thrown.
			if (reader.GetLength() - (zoneStart + offsets[i]) < 2)
				throw ExceptionHelper2.ajoh(ErrorCodes.Error3003);
			reader.Seek(zoneStart + offsets[i]);
			entries.Add(ReadEntry(reader));
		}
	}
	private TableEntry ReadEntry(BigEndianReader reader)
	{
		TableEntry result = null;
		ushort type = reader.ReadUInt16();
		// Type 1 gives ShiftEntry, 2 TransformEntry, 3 ScaleEntry and 4 ValueListEntry. Any other
		// value throws Error3003, and ReadData reads on from the second header word.
		switch (type)
		{
			case 1:
				result = new ShiftEntry(type, GetContainer().GetFont());
				break;
			case 2:
				result = new TransformEntry(type, GetContainer().GetFont());
				break;
			case 3:
				result = new ScaleEntry(type, GetContainer().GetFont());
				break;
			case 4:
				result = new ValueListEntry(type, GetContainer().GetFont());
				break;
		}
		if (result == null)
			throw ExceptionHelper2.ajoh(ErrorCodes.Error3003);
		result.ReadData(reader);
		return result;
	}
	private byte[] GetEntryBytes(out ushort[] offsets)
	{
		// Offsets are relative to the start of the entry zone, which begins with this offset table
		// itself, so the first entry sits at Count·2.
		offsets = new ushort[entries.Count];
		using (var ms = new MemoryStream())
		using (FontWriter3 bo = new FontWriter3(ms, true))
		{
			long oldLength = 0;
			for (int i = 0; i < entries.Count; i++)
			{
				// Example: with 2 entries, where the first writes 12 bytes, the offsets are 4 and
				// 4 + 12 = 16.
				if (i != 0)
					offsets[i] = (ushort)(offsets[i - 1] + oldLength);
				else
					offsets[i] = (ushort)(entries.Count * 2);
				// The length returned by Write decides where the next entry begins, so each Write
				// must report exactly the bytes it emitted.
				oldLength = (ushort)entries[i].Write(bo);
			}
			return ms.ToArray();
		}
	}
	private byte[] GetRecordBytes()
	{
		using (var ms = new MemoryStream())
		using (FontWriter3 bo = new FontWriter3(ms, true))
		{
			foreach (TableRecord record in records)
			{
				string tag = record.GetTag();
				// Tags longer than four characters are cut to four, and shorter ones go through
				// FontWriter2.PadTag, which keeps each record at the stride Serialize writes.
				if (tag.Length > 4)
					tag = tag.Substring(0, 4);
				else
					tag = FontWriter2.PadTag(tag);
				bo.WriteAscii(tag);
				bo.WriteUInt16(record.GetOffset());
				bo.WriteUInt16(record.GetLength());
			}
			return ms.ToArray();
		}
	}
	public void ClearRecords()
	{
		records.Clear();
		SetDirty(true);
	}
	/// <summary>
	/// Records and entries are added as given, and each change sets the dirty flag so Serialize
	/// rebuilds the bytes.
	/// </summary>
	public void AddRecord(TableRecord record)
	{
		records.Add(record);
		SetDirty(true);
	}
	public void ClearEntries()
	{
		entries.Clear();
		SetDirty(true);
	}
	public void AddEntry(TableEntry entry)
	{
		// The entry gets this table's font, so GetName can resolve its resource text.
		entry.SetSource(GetContainer().GetFont());
		entries.Add(entry);
		SetDirty(true);
	}

	public sealed partial class ScaleEntry : TableEntry
	{
		private ushort extra;
		private float scaleX;
		private float scaleY;
		public ScaleEntry(ushort firstValue, ushort secondValue, ushort extra, float scaleX, float scaleY) : base(3, firstValue, secondValue)
		{
			this.extra = extra;
			this.scaleX = scaleX;
			this.scaleY = scaleY;
		}
		public ushort GetExtra()
		{
			return extra;
		}
		public float GetScaleX()
		{
			return scaleX;
		}
		public float GetScaleY()
		{
			return scaleY;
		}
		internal override string Tag
		{
			get { return StringDecoder2.GetString(1580468950); }
		}
		internal override void ReadData(BigEndianReader reader)
		{
			// The second header word is kept as extra, and Write puts it back in the same place
			// through WriteHeader.
			extra = reader.ReadUInt16();
			FirstValue = reader.ReadUInt16();
			SecondValue = reader.ReadUInt16();
			scaleX = reader.ReadFixed();
			scaleY = reader.ReadFixed();
		}
		internal override long Write(FontWriter3 writer)
		{
			long headerLength = WriteHeader(extra, writer);
			long start = writer.GetPosition();
			writer.WriteFixed(scaleX);
			writer.WriteFixed(scaleY);
			// Returns the header bytes plus the payload bytes, measured from the writer positions
			// that GetEntryBytes uses to compute offsets.
			return headerLength + (writer.GetPosition() - start);
		}
		internal override TableEntry CreateInstance()
		{
			return new ScaleEntry();
		}
	}

	/// <summary>
	/// Base for typed entries. The header is Type, a word each subclass defines, FirstValue and
	/// SecondValue; ReadEntry consumes Type before ReadData reads the rest.
	/// </summary>
	public abstract class TableEntry
	{
		internal ushort Type;
		internal ushort FirstValue;
		internal ushort SecondValue;
		internal OpenTypeFont Source;
		internal abstract string Tag { get; }
		internal abstract void ReadData(BigEndianReader reader);
		internal abstract long Write(FontWriter3 writer);
		internal abstract TableEntry CreateInstance();
		internal TableEntry(ushort type, ushort firstValue, ushort secondValue)
		{
			Type = type;
			FirstValue = firstValue;
			SecondValue = secondValue;
		}
		internal TableEntry(ushort type, OpenTypeFont source)
		{
			Type = type;
			Source = source;
		}
		public ushort GetEntryType()
		{
			return Type;
		}
		public ushort GetFirstValue()
		{
			return FirstValue;
		}
		public ushort GetSecondValue()
		{
			return SecondValue;
		}
		/// <summary>
		/// SecondValue is used as a resource id through the font's panel. The result is null when
		/// no font is set or the font has no panel.
		/// </summary>
		public string GetName()
		{
			if (Source == null || Source.GetTables().GetPanel() == null)
				return null;
			return Source.GetTables().GetPanel().GetResourceText((ResourceTable3.ResourceId)SecondValue);
		}
		/// <summary>
		/// Copies the shared header fields, and Source is copied as a reference to the same font.
		/// </summary>
		internal virtual void CopyFrom(TableEntry other)
		{
			Type = other.GetEntryType();
			FirstValue = other.GetFirstValue();
			SecondValue = other.GetSecondValue();
			Source = other.Source;
		}
		/// <summary>
		/// Writes the four header words; index fills the second slot with whatever the subclass
		/// passes.
		/// </summary>
		internal long WriteHeader(ushort index, FontWriter3 writer)
		{
			long start = writer.GetPosition();
			writer.WriteUInt16(Type);
			writer.WriteUInt16(index);
			writer.WriteUInt16(FirstValue);
			writer.WriteUInt16(SecondValue);
			return writer.GetPosition() - start;
		}
		internal void SetSource(OpenTypeFont source)
		{
			Source = source;
		}
		/// <summary>
		/// Throws CipherException with name in its message when entry is not a T.
		/// </summary>
		internal T Cast<T>(TableEntry entry, string name) where T : TableEntry
		{
			T result = entry as T;
			if (result == null)
				throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { name }));
			return result;
		}
		/// <summary>
		/// CreateInstance supplies an object of the same class, and CopyFrom then fills it.
		/// </summary>
		internal TableEntry Clone()
		{
			TableEntry copy = CreateInstance();
			copy.CopyFrom(this);
			return copy;
		}
	}

	public sealed class TableRecord
	{
		private string tag;
		private ushort offset;
		private ushort length;
		public TableRecord(string tag, ushort offset, ushort length)
		{
			this.tag = tag;
			this.offset = offset;
			this.length = length;
		}
		public string GetTag()
		{
			return tag;
		}
		public ushort GetOffset()
		{
			return offset;
		}
		public ushort GetLength()
		{
			return length;
		}
	}

	public sealed partial class ShiftEntry : TableEntry
	{
		private ushort index;
		private float value;
		public ShiftEntry(ushort firstValue, ushort secondValue, ushort index, float value) : base(1, firstValue, secondValue)
		{
			this.index = index;
			this.value = value;
		}
		public ushort GetIndex()
		{
			return index;
		}
		public float GetValue()
		{
			return value;
		}
		internal override string Tag
		{
			get { return StringDecoder2.GetString(1580468782); }
		}
		internal override void ReadData(BigEndianReader reader)
		{
			index = reader.ReadUInt16();
			FirstValue = reader.ReadUInt16();
			SecondValue = reader.ReadUInt16();
			value = reader.ReadFixed();
		}
		internal override long Write(FontWriter3 writer)
		{
			long headerLength = WriteHeader(index, writer);
			long start = writer.GetPosition();
			writer.WriteFixed(value);
			return headerLength + (writer.GetPosition() - start);
		}
		internal override TableEntry CreateInstance()
		{
			return new ShiftEntry();
		}
	}

	public sealed partial class TransformEntry : TableEntry
	{
		private ushort index;
		private float valueA;
		private float valueB;
		private float valueC;
		public TransformEntry(ushort firstValue, ushort secondValue, ushort index, float valueA, float valueB, float valueC) : base(2, firstValue, secondValue)
		{
			this.index = index;
			this.valueA = valueA;
			this.valueB = valueB;
			this.valueC = valueC;
		}
		public ushort GetIndex()
		{
			return index;
		}
		public float GetValueA()
		{
			return valueA;
		}
		public float GetValueB()
		{
			return valueB;
		}
		public float GetValueC()
		{
			return valueC;
		}
		internal override string Tag
		{
			get { return StringDecoder2.GetString(1580468786); }
		}
		internal override void ReadData(BigEndianReader reader)
		{
			index = reader.ReadUInt16();
			FirstValue = reader.ReadUInt16();
			SecondValue = reader.ReadUInt16();
			valueA = reader.ReadFixed();
			valueB = reader.ReadFixed();
			valueC = reader.ReadFixed();
		}
		internal override long Write(FontWriter3 writer)
		{
			long headerLength = WriteHeader(index, writer);
			long start = writer.GetPosition();
			writer.WriteFixed(valueA);
			writer.WriteFixed(valueB);
			writer.WriteFixed(valueC);
			return headerLength + (writer.GetPosition() - start);
		}
		internal override TableEntry CreateInstance()
		{
			return new TransformEntry();
		}
	}

	public sealed class IndexedValue
	{
		private ushort index;
		private float value;
		public IndexedValue(ushort index, float value)
		{
			this.index = index;
			this.value = value;
		}
		public ushort GetIndex()
		{
			return index;
		}
		public float GetValue()
		{
			return value;
		}
	}

	public sealed partial class ValueListEntry : TableEntry
	{
		private List<IndexedValue> values;
		public ValueListEntry(ushort firstValue, ushort secondValue, IndexedValue[] values) : base(4, firstValue, secondValue)
		{
			// The passed array is copied into a new list, so later changes to that array do not
			// affect the entry.
			this.values = new List<IndexedValue>(values);
		}
		internal ValueListEntry(ushort type, OpenTypeFont source) : base(type, source)
		{
			values = new List<IndexedValue>();
		}
		public IndexedValue[] GetValues()
		{
			return values.ToArray();
		}
		internal override string Tag
		{
			get { return StringDecoder2.GetString(1580468986); }
		}
		internal override void ReadData(BigEndianReader reader)
		{
			// In this entry type, the second header word is the item count.
			ushort count = reader.ReadUInt16();
			FirstValue = reader.ReadUInt16();
			SecondValue = reader.ReadUInt16();
			// Each item, a ushort index plus a fixed value, is counted as 6 bytes. For example,
			// count 3 needs 18 remaining bytes; otherwise Error3003 is thrown.
			if (reader.GetLength() - reader.GetPosition() < count * 6)
				throw ExceptionHelper2.ajoh(ErrorCodes.Error3003);
			for (int i = 0; i < count; i++)
			{
				ushort index = reader.ReadUInt16();
				float value = reader.ReadFixed();
				values.Add(new IndexedValue(index, value));
			}
		}
		internal override long Write(FontWriter3 writer)
		{
			// Writes its own header instead of calling WriteHeader, because the second word must
			// be values.Count.
			long start = writer.GetPosition();
			writer.WriteUInt16(Type);
			writer.WriteUInt16((ushort)values.Count);
			writer.WriteUInt16(FirstValue);
			writer.WriteUInt16(SecondValue);
			foreach (IndexedValue item in values)
			{
				writer.WriteUInt16(item.GetIndex());
				writer.WriteFixed(item.GetValue());
			}
			return writer.GetPosition() - start;
		}
		internal override TableEntry CreateInstance()
		{
			return new ValueListEntry();
		}
	}
}

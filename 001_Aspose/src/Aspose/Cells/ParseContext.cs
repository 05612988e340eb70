/*
 * Shared state for one load from a package into a Workbook. Initialize may swap in an inner
 * archive and registers a first name. RegisterName passes each name once to a SectionReader.
 * ResolveEntry and FindResolverResult take typed RecordBuffer2 items out of Sections, calling
 * RegisterName for a code that has no section yet. The Get methods wrap these items in
 * RecordReader4 objects and cache built styles and rich text by code. ResolveEntry leaves
 * CurrentRecord on the record that owned its last lookup, and later calls read that value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Aspose.Cells.Numbers;

namespace Aspose.Cells
{
	internal sealed class ParseContext : IDisposable
	{
		/// <summary>
		/// Archive starts equal to Package; Initialize may replace it, and Dispose compares the
		/// two.
		/// </summary>
		internal ParseContext(Workbook workbook, ZipArchive package, LoadOptions options)
		{
			this.Workbook = workbook;
			this.Package = package;
			this.NumbersOptions = NumbersLoadOptions.cgbg(options);
			this.Archive = this.Package;
			this.NameRegistry = new WireOptions();
			this.ProcessedNames = new Hashtable();
			this.RichTextCache = new Hashtable();
			this.StyleCache = new Hashtable();
			this.StyleFactory = new ColorReader(this);
			this.PendingRecords = new List<FormatRecord3>();
			this.SheetIndexes = new Hashtable();
			this.Messages = new List<ParsedMessage>();
			this.SheetNames = new Hashtable();
			this.ObjectMap = new Hashtable();
			this.SheetCache = new Hashtable();
			this.ValueMap = new Hashtable();
			this.NameCache = new Hashtable();
			this.AuxMap = new Hashtable();
			this.IdMap = new Hashtable();
			this.ExternalLinks = new List<SheetTableBuilder>();
			// Must stay last: it creates Sections and DefinedNamesByIndex, which every lookup
			// below dereferences.
			this.Initialize();
		}

		/// <summary>
		/// Each call builds a new parser for the workbook's format, replaces the stored one and
		/// clears its adrt flag.
		/// </summary>
		internal FormulaParser3 CreateSaveSession()
		{
			this.FormulaParser = new FormulaParser3(this.Workbook, CellFlags2.Standard, false, this.Workbook.FileFormat);
			this.FormulaParser.adrt = false;
			return this.FormulaParser;
		}

		/// <summary>
		/// The part name is Caption, or Label when Caption is null, behind a fixed prefix; a
		/// missing entry gives null. The lookup uses Package, not the inner Archive.
		/// </summary>
		internal byte[] GetPartBytes(MessageRecord2 message)
		{
			string text = ((message.Caption != null) ? message.Caption : message.Label);
			ArchiveEntry entry = this.Package.GetEntry(StringTable.xjd(-301325792) + text);
			if (entry == null)
			{
				return null;
			}
			return StreamUtilities.ReadStreamBytes(this.Package.OpenEntryStream(entry), true);
		}

		/// <summary>
		/// Same lookup as GetPartBytes, but the entry stream is returned open to the caller.
		/// </summary>
		internal Stream OpenPartStream(MessageRecord2 message)
		{
			string text = ((message.Caption != null) ? message.Caption : message.Label);
			ArchiveEntry entry = this.Package.GetEntry(StringTable.xjd(-301325792) + text);
			if (entry == null)
			{
				return null;
			}
			return this.Package.OpenEntryStream(entry);
		}

		/// <summary>
		/// Package is not closed here; only an inner archive opened by Initialize is.
		/// </summary>
		public void Dispose()
		{
			if (this.Archive != this.Package)
			{
				this.Archive.Close();
			}
		}

		private void Initialize()
		{
			// When this entry exists, it is copied into memory, rewound and opened as a zip that
			// becomes Archive.
			ArchiveEntry entry = this.Package.GetEntry(StringTable.xjd(-301339583));
			if (entry != null)
			{
				Stream stream = this.Package.OpenEntryStream(entry);
				MemoryStream memoryStream = new MemoryStream();
				StreamUtilities.CopyStream(stream, memoryStream);
				stream.Close();
				memoryStream.Seek(0L, SeekOrigin.Begin);
				ZipArchive archive = ZipArchive.Open(memoryStream);
				this.Archive = archive;
			}
			this.Sections = new Hashtable();
			this.DefinedNamesByIndex = new Hashtable();
			// Registered with no owner; ProcessedNames stops it being read again.
			this.RegisterName(StringTable.xjd(-301324964), null);
		}

		/// <summary>
		/// Takes the valueId of the first field whose payload equals header, or 0 if there is none.
		/// Each pass then removes a SheetRecord buffer from whichever section has one, whatever
		/// item is, and stops at the first record whose RowCount matches. If no reference is found,
		/// or its Code is not in SheetIndexes, the result comes from amyl with 65535, 65535.
		/// </summary>
		internal int FindSheetIndex(HeaderInfo header)
		{
			PayloadMessage4 message = null;
			uint num = 0U;
			using (List<FieldBlock>.Enumerator enumerator = this.Document.bulc.btwi.alna.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FieldBlock field = enumerator.Current;
					if (field.payload != null && field.payload.Equals(header))
					{
						num = field.valueId;
						break;
					}
				}
			}
			foreach (PayloadMessage4 item in this.Document.bulc.btwl)
			{
				RecordReader4 reader = this.GetRecordByType(RecordId.SheetRecord, true);
				if (reader != null)
				{
					SerialRecord record = SerialRecord.Read(this, reader);
					if (record.RowCount == num)
					{
						message = record.bzat;
						break;
					}
				}
			}
			if (message != null && this.SheetIndexes.ContainsKey(message.Code))
			{
				return (int)this.SheetIndexes[message.Code];
			}
			return this.Workbook.Worksheets.cjev().amyl(this.Workbook.Worksheets.cjey(), 65535, 65535);
		}

		/// <summary>
		/// First returns the index of an indexed reference from a btwm entry whose header equals
		/// header. Failing that, it repeats FindSheetIndex's search, but reads each item's own
		/// SheetRecord without removing it, with CurrentRecord as owner, which each GetRecord call
		/// may change.
		/// </summary>
		internal int ResolveSheetIndex(HeaderInfo header)
		{
			PayloadMessage4 message = null;
			foreach (ParsedMessage parsed in this.Document.bulc.btwm)
			{
				if (parsed != null && parsed.header != null && parsed.header.Equals(header))
				{
					message = parsed.reference;
					break;
				}
			}
			if (message != null && this.SheetIndexes.ContainsKey(message.Code))
			{
				return (int)this.SheetIndexes[message.Code];
			}
			uint num = 0U;
			using (List<FieldBlock>.Enumerator enumerator3 = this.Document.bulc.btwi.alna.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					FieldBlock field = enumerator3.Current;
					if (field.payload != null && field.payload.Equals(header))
					{
						num = field.valueId;
						break;
					}
				}
			}
			foreach (PayloadMessage4 item in this.Document.bulc.btwl)
			{
				RecordReader4 reader = this.GetRecord(item.Code, RecordId.SheetRecord, this.CurrentRecord, false);
				if (reader != null)
				{
					SerialRecord record = SerialRecord.Read(this, reader);
					if (record.RowCount == num)
					{
						message = record.bzat;
						break;
					}
				}
			}
			if (message != null && this.SheetIndexes.ContainsKey(message.Code))
			{
				return (int)this.SheetIndexes[message.Code];
			}
			return this.Workbook.Worksheets.cjev().amyl(this.Workbook.Worksheets.cjey(), 65535, 65535);
		}

		/// <summary>
		/// The name is marked before the reader runs, so a nested request for the same name returns
		/// at once instead of recursing.
		/// </summary>
		internal void RegisterName(string name, ProtoRecord owner)
		{
			if (this.ProcessedNames[name] != null)
			{
				return;
			}
			this.ProcessedNames[name] = name;
			SectionReader reader = new SectionReader(this, owner);
			reader.adix(name);
		}

		/// <summary>
		/// Uses aclk, or Name when aclk is null, as ResolveEntry does.
		/// </summary>
		internal void RegisterDefinedName(ProtoRecord record)
		{
			this.RegisterName((record.aclk == null) ? record.Name : record.aclk, record);
		}

		/// <summary>
		/// Cached by Code. The three style types are tried in order with removal, and the first
		/// buffer with data wins; its RowCount is cast to the RecordId given to StyleFactory.
		/// Misses are not cached, so each call searches again.
		/// </summary>
		internal Style GetStyle(PayloadMessage4 message, ProtoRecord owner)
		{
			if (message == null)
			{
				return null;
			}
			if (this.StyleCache.ContainsKey(message.Code))
			{
				return (Style)this.StyleCache[message.Code];
			}
			RecordId[] array = new RecordId[] { RecordId.CellStyle, RecordId.ParagraphStyle, RecordId.CharacterStyle };
			RecordBuffer2 buffer = this.ResolveEntry(message.Code, array[0], owner, true);
			RecordReader4 reader = this.CreateReader(buffer);
			if (reader == null && array.Length > 1)
			{
				for (int i = 1; i < array.Length; i++)
				{
					buffer = this.ResolveEntry(message.Code, array[i], owner, true);
					reader = this.CreateReader(buffer);
					if (reader != null)
					{
						break;
					}
				}
			}
			if (reader == null)
			{
				return null;
			}
			Style style = this.StyleFactory.ajja(reader, (RecordId)buffer.RowCount);
			this.StyleCache[message.Code] = style;
			return style;
		}

		/// <summary>
		/// A missing index gives null rather than an exception.
		/// </summary>
		internal string GetSheetName(int index)
		{
			return (string)this.SheetNames[index];
		}

		/// <summary>
		/// Linear scan; if two records share a name, Hashtable enumeration order decides which is
		/// returned.
		/// </summary>
		internal ProtoRecord FindDefinedName(string name)
		{
			foreach (object obj in this.DefinedNamesByIndex.Values)
			{
				ProtoRecord record = (ProtoRecord)obj;
				if (record.Name == name)
				{
					return record;
				}
			}
			return null;
		}

		/// <summary>
		/// The search always runs with removal, whatever remove says.
		/// </summary>
		internal RecordReader4 GetRecordByType(RecordId type, bool remove)
		{
			RecordBuffer2 buffer = this.FindResolverResult(type, true);
			return this.CreateReader(buffer);
		}

		/// <summary>
		/// Takes the first section, in Hashtable order, that yields this type. With removal, that
		/// section is then dropped by its amrt key once its parameterless amrx() returns true.
		/// </summary>
		internal RecordBuffer2 FindResolverResult(RecordId type, bool remove)
		{
			RecordBuffer2 buffer = null;
			SectionHeader found = null;
			foreach (object obj in this.Sections.Values)
			{
				SectionHeader section = (SectionHeader)obj;
				buffer = section.amrx(type, remove);
				if (buffer != null)
				{
					found = section;
					break;
				}
			}
			if (remove && buffer != null && found.amrx())
			{
				this.Sections.Remove(found.amrt);
			}
			return buffer;
		}

		/// <summary>
		/// Tries types in array order with removal and returns the first reader or null; types
		/// needs at least one item, and each lookup resets CurrentRecord.
		/// </summary>
		internal RecordReader4 GetRecordFromCandidates(int code, RecordId[] types, ProtoRecord owner, bool remove)
		{
			RecordBuffer2 buffer = this.ResolveEntry(code, types[0], owner, true);
			RecordReader4 reader = this.CreateReader(buffer);
			if (reader == null && types.Length > 1)
			{
				for (int i = 1; i < types.Length; i++)
				{
					buffer = this.ResolveEntry(code, types[i], owner, true);
					reader = this.CreateReader(buffer);
					if (reader != null)
					{
						break;
					}
				}
			}
			return reader;
		}

		internal RecordReader4 GetRecord(int code, RecordId type, ProtoRecord owner, bool remove)
		{
			RecordBuffer2 buffer = this.ResolveEntry(code, type, owner, remove);
			return this.CreateReader(buffer);
		}

		/// <summary>
		/// Null for a missing buffer or one without Data; otherwise the reader shares NameRegistry.
		/// </summary>
		private RecordReader4 CreateReader(RecordBuffer2 buffer)
		{
			if (buffer == null || buffer.Data == null)
			{
				return null;
			}
			return new RecordReader4(buffer.Data, this.NameRegistry);
		}

		/// <summary>
		/// When code has no section, the owning record is looked up in DefinedNamesByIndex through
		/// owner.acll if that maps code, else by code itself. No owner, a missing record or one
		/// with acln set gives null; otherwise the record's name is registered. Example: code 7
		/// with acll[7] = 12 registers record 12, then Sections is checked for 7 again. A section's
		/// amrs overrides CurrentRecord, and the section is removed after a removing take once
		/// amrx() returns true.
		/// </summary>
		internal RecordBuffer2 ResolveEntry(int code, RecordId type, ProtoRecord owner, bool remove)
		{
			this.CurrentRecord = owner;
			if (!this.Sections.ContainsKey(code))
			{
				if (owner == null)
				{
					return null;
				}
				if (owner.acll.ContainsKey(code))
				{
					int num = ValueConverter.ObjectToInt32(owner.acll[code]);
					if (!this.DefinedNamesByIndex.ContainsKey(num))
					{
						return null;
					}
					this.CurrentRecord = (ProtoRecord)this.DefinedNamesByIndex[num];
				}
				else
				{
					if (!this.DefinedNamesByIndex.ContainsKey(code))
					{
						return null;
					}
					this.CurrentRecord = (ProtoRecord)this.DefinedNamesByIndex[code];
				}
				if (this.CurrentRecord.acln)
				{
					return null;
				}
				this.RegisterName((this.CurrentRecord.aclk == null) ? this.CurrentRecord.Name : this.CurrentRecord.aclk, this.CurrentRecord);
			}
			if (this.Sections.ContainsKey(code))
			{
				SectionHeader section = (SectionHeader)this.Sections[code];
				if (section.amrs != null)
				{
					this.CurrentRecord = section.amrs;
				}
				RecordBuffer2 buffer = section.amrx(type, remove);
				if (section.amrx() && remove)
				{
					this.Sections.Remove(code);
				}
				return buffer;
			}
			return null;
		}

		/// <summary>
		/// Cached by code alone, whatever type is asked for; a null result is not cached, so later
		/// calls retry.
		/// </summary>
		internal RichTextCell GetCachedBinding(int code, RecordId type, ProtoRecord owner, bool remove)
		{
			if (this.RichTextCache.ContainsKey(code))
			{
				return (RichTextCell)this.RichTextCache[code];
			}
			RecordReader4 reader = this.GetRecord(code, type, owner, remove);
			if (reader == null)
			{
				return null;
			}
			RichTextCell cell = RichTextCell.ReadRecords(this, reader, 0);
			if (cell != null)
			{
				this.RichTextCache.Add(code, cell);
			}
			return cell;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		internal Workbook Workbook;

		/// <summary>
		/// Package itself or, after Initialize, an inner archive read from one of its entries.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ZipArchive Archive;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		internal ZipArchive Package;

		/// <summary>
		/// Keyed by code; entries are removed as removing lookups use them up.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable Sections;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable DefinedNamesByIndex;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable ObjectMap;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal WireOptions NameRegistry;

		/// <summary>
		/// Only the presence of a name is tested; the stored value is the name itself.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable ProcessedNames;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		internal RecordBundle Bundle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable RichTextCache;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable StyleCache;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ColorReader StyleFactory;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<FormatRecord3> PendingRecords;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable SheetIndexes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<ParsedMessage> Messages;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable SheetNames;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		internal PayloadMessage4 RootRef;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		internal PayloadMessage4 DefaultRef;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable SheetCache;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable ValueMap;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable NameCache;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable AuxMap;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Hashtable IdMap;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ColorPalette3 Palette;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal BookDefinition Document;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ChartMetadata ChartInfo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal NumbersLoadOptions NumbersOptions;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FormulaParser3 FormulaParser;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal List<SheetTableBuilder> ExternalLinks;

		/// <summary>
		/// Changed by every ResolveEntry call, so read it right after the lookup it belongs to.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[FieldFlag]
		internal ProtoRecord CurrentRecord;
	}
}

/*
 * Serializes a TrueType font object into an sfnt byte stream. CollectTables turns each table that
 * is present into a tag-keyed record (data, length, checksum), sorted by ordinal tag. WriteTables
 * then emits a 12-byte header, a 16-byte directory entry per table and the table data, and patches
 * four bytes inside the head table using a checksum over the whole buffer. WriteToStream and
 * WriteFontWithOffsets run these two steps between BeginMeasure and EndMeasure, which store the
 * byte count written into the inherited position. PostProcessFont and WriteWithPipeline instead
 * hand the font, stream, source and this writer to helper classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Font.Font;
using Aspose.Font.TtfTables;

internal class TtfFontWriter2 : FontHandler, FontWriteContext
{
        /// <summary>
        /// Passed to CollectTables and the helpers. When it equals the default of its type,
        /// CollectTables adds three extra tables and every string-tagged table.
        /// </summary>
        private atc fontSource;

		/// <summary>
		/// Stream position captured by BeginMeasure; EndMeasure subtracts it to get the number of
		/// bytes written.
		/// </summary>
		private long measureStart;

		public override void Initialize()
		{
// Writes the whole font to the inherited stream.
WriteToStream(stream);		}

		private void WriteToStream(Stream output)
		{
			HeadOffsetProvider provider = new HeadOffsetProvider();
			provider.Font = (Aspose.Font.Ttf.TtfFont)font;
			BeginMeasure(null);
			SortedDictionary<string, TableRecord> tables = CollectTables(provider.Font, fontSource);
			// The version value depends only on whether mts() is zero: 65536 when it is,
			// 1330926671 otherwise.
			WriteTables(tables, new TableOffsetGetter(provider.GetHeadOffset), (
				(provider.Font.mts() == 0) ? 65536u : 1330926671u), output);
			EndMeasure(null);
		}

		public void SetFontSource(atc source)
		{
			fontSource = source;
		}

		protected void WriteTables(SortedDictionary<string, TableRecord> tables, TableOffsetGetter headOffsetGetter, uint sfntVersion, Stream output)
		{
			MemoryStream buffer = new MemoryStream();
			using (BigEndianWriter writer = new BigEndianWriter(buffer, false))
			{
				// Data starts after a 12-byte header and one 16-byte directory entry per table,
				// e.g. 3 tables put the first table at 16*3+12 = 60.
				uint offset = (uint)(16 * tables.Count + 12);
				MetricsRecord header = FontMetricsHelper.CreateGlyphEntry(tables.Count, sfntVersion);
				// The table count is written from tables.Count itself, while the other header
				// fields come from the record built for that count.
				writer.WriteUInt32Copy(header.GetId());
				writer.WriteUInt16((ushort)tables.Count);
				writer.WriteUInt16(header.GetEncodingId());
				writer.WriteUInt16(header.GetLanguageId());
				writer.WriteUInt16(header.GetFlags());
				// Records the key order so the data pass writes tables in exactly the order of the
				// directory entries and their offsets.
				List<string> list = new List<string>(tables.Keys.Count);
				foreach (string key in tables.Keys)
				{
					TableRecord record = tables[key];
					string s = PadTag(record.Tag);
					writer.WriteAscii(s);
					writer.WriteUInt32Copy(record.Checksum);
					writer.WriteUInt32Copy(offset);
					writer.WriteUInt32Copy(record.Length);
					// Offsets advance by Data.Length with no padding, so each table starts right
					// after the previous table's bytes.
					offset += (uint)record.Data.Length;
					list.Add(key);
				}
				// Zero means no head table was seen; a real position is never zero because the
				// data begins after at least 12+16 bytes.
				long adjustmentPosition = 0L;
				foreach (string item in list)
				{
					TableRecord record2 = tables[item];
					if (record2.Tag == TtfHeadTable.Tag)
					{
						// Buffer position where the head data begins, plus the offset inside head
						// that the provider gives.
						adjustmentPosition = writer.GetPosition() + headOffsetGetter(record2);
					}
					writer.WriteBytes(record2.Data);
				}
				buffer.Close();
				// MemoryStream.ToArray still works after Close, so the full buffer is copied out
				// here.
				byte[] array = buffer.ToArray();
				if (adjustmentPosition != 0L)
				{
					// These four bytes are cleared first so that their old contents do not enter
					// the checksum computed next.
					for (int i = 0; i < 4; i++)
					{
						array[(int)(adjustmentPosition + i)] = 0;
					}
					// The stored value is the constant minus njp of the whole buffer with those
					// four bytes at zero.
					uint adjustment = 2981146554u - TtfTableBase.njp(array);
					// A MemoryStream over an existing array writes into that array, so the patch
					// lands in the bytes sent to output below.
					MemoryStream memoryStream = new MemoryStream(array);
					try
					{
						memoryStream.Position = adjustmentPosition;
						BigEndianWriter patchWriter = new BigEndianWriter(memoryStream, false);
						try
						{
							patchWriter.WriteUInt32(adjustment);
						}
						finally
						{
							if (patchWriter != null)
							{
								((IDisposable)patchWriter).Dispose();
							}
						}
						memoryStream.Close();
					}
					finally
					{
						if (memoryStream != null)
						{
							((IDisposable)memoryStream).Dispose();
						}
					}
				}
				// The whole font goes out in one write; output itself is neither flushed nor
				// closed here.
				output.Write(array, 0, array.Length);
			}
		}

		protected SortedDictionary<string, TableRecord> CollectTables(Aspose.Font.Ttf.TtfFont ttfFont, atc source)
		{
			// Ordinal order sorts by character code, so uppercase tags come before lowercase ones,
			// e.g. "OS/2" before "cmap".
			SortedDictionary<string, TableRecord> sortedDictionary = new SortedDictionary<string, TableRecord>(new OrdinalTagComparer());
			if (ttfFont.TtfTables.CvtTable != null)
			{
				// njl runs only when the table has a nonzero Offset. The table is then written
				// only if its byte array is non-empty, so an empty cvt, fpgm or prep is left out.
				if (ttfFont.TtfTables.CvtTable.Offset != 0)
				{
					ttfFont.TtfTables.CvtTable.njl();
				}
				if (ttfFont.TtfTables.CvtTable.rawBytes != null && ttfFont.TtfTables.CvtTable.rawBytes.Length != 0)
				{
					AddTable(sortedDictionary, TtfCvtTable.Tag, ttfFont.TtfTables.CvtTable);
				}
			}
			if (ttfFont.TtfTables.FpgmTable != null)
			{
				if (ttfFont.TtfTables.FpgmTable.Offset != 0)
				{
					ttfFont.TtfTables.FpgmTable.njl();
				}
				if (ttfFont.TtfTables.FpgmTable.programBytes != null && ttfFont.TtfTables.FpgmTable.programBytes.Length != 0)
				{
					AddTable(sortedDictionary, TtfFpgmTable.Tag, ttfFont.TtfTables.FpgmTable);
				}
			}
			// AddTable skips null tables, so any of these may be missing from the output without
			// an error.
			AddTable(sortedDictionary, TtfGlyfTable.Tag, ttfFont.TtfTables.GlyfTable);
			AddTable(sortedDictionary, TtfHeadTable.Tag, ttfFont.TtfTables.HeadTable);
			AddTable(sortedDictionary, TtfHheaTable.Tag, ttfFont.TtfTables.HheaTable);
			AddTable(sortedDictionary, TtfHmtxTable.Tag, ttfFont.TtfTables.HmtxTable);
			AddTable(sortedDictionary, TtfLocaTable.Tag, ttfFont.TtfTables.LocaTable);
			AddTable(sortedDictionary, TtfMaxpTable.Tag, ttfFont.TtfTables.MaxpTable);
			if (ttfFont.TtfTables.PrepTable != null)
			{
				if (ttfFont.TtfTables.PrepTable.Offset != 0)
				{
					ttfFont.TtfTables.PrepTable.njl();
				}
				if (ttfFont.TtfTables.PrepTable.nhm != null && ttfFont.TtfTables.PrepTable.nhm.Length != 0)
				{
					AddTable(sortedDictionary, TtfPrepTable.Tag, ttfFont.TtfTables.PrepTable);
				}
			}
			AddTable(sortedDictionary, TtfNameTable.Tag, ttfFont.TtfTables.NameTable);
			AddTable(sortedDictionary, TtfCMapTable.Tag, ttfFont.TtfTables.CMapTable);
			AddTable(sortedDictionary, TtfPostTable.Tag, ttfFont.TtfTables.PostTable);
			AddTable(sortedDictionary, TtfOs2Table.Tag, ttfFont.TtfTables.Os2Table);
			// Only when no source was set are these three tables and the string-tagged tables
			// below included.
			if (source == default(atc))
			{
				AddTable(sortedDictionary, GlyphClassHelper.TableName(), ttfFont.TtfTables.nkv());
				AddTable(sortedDictionary, TagProviderB.gmq(), ttfFont.TtfTables.nkt());
				AddTable(sortedDictionary, LabelledFont.GetName(), ttfFont.TtfTables.nkr());
			}
			AddCffTable(sortedDictionary, ttfFont.TtfTables.CffTable);
			AddTable(sortedDictionary, MetricsSource.eiy(), ttfFont.TtfTables.nlj());
			AddTable(sortedDictionary, TtfVheaTable.Tag, ttfFont.TtfTables.VheaTable);
			AddTable(sortedDictionary, TtfVmtxTable.Tag, ttfFont.TtfTables.VmtxTable);
			AddTable(sortedDictionary, TtfLtshTable.Tag, ttfFont.TtfTables.LtshTable);
			AddTable(sortedDictionary, TtfGaspTable.Tag, ttfFont.TtfTables.GaspTable);
			AddTable(sortedDictionary, TtfStatTable.Tag, ttfFont.TtfTables.StatTable);
			if (source == default(atc))
			{
				foreach (StringTtfTable item in ttfFont.TtfTables.nlv())
				{
					TableRecord record = new TableRecord();
					record.Tag = item.GetText();
					item.dyv(out record.Data, out record.Length, out record.Checksum);
					// Each table uses its own text as its tag; a tag already in the dictionary
					// makes Add throw ArgumentException.
					sortedDictionary.Add(record.Tag, record);
				}
			}
			return sortedDictionary;
		}

		internal void PostProcessFont()
		{
FontMetricsHelper.SaveTo(font as Aspose.Font.Ttf.TtfFont, stream, fontSource, this);		}

		internal void WriteWithPipeline()
		{
WoffGlyfWriter writer = new WoffGlyfWriter(font as Aspose.Font.Ttf.TtfFont, stream, fontSource, this);
			writer.WriteFontFile();
		}

		internal void WriteFontWithOffsets()
		{
			// Same steps as WriteToStream but with AltHeadOffsetProvider, whose getter returns the
			// same nae value, and always writes to the inherited stream.
			AltHeadOffsetProvider provider = new AltHeadOffsetProvider();
			provider.Font = (Aspose.Font.Ttf.TtfFont)font;
			BeginMeasure(null);
			SortedDictionary<string, TableRecord> obj = CollectTables(provider.Font, fontSource);
			WriteTables(obj, new TableOffsetGetter(provider.GetHeadOffset), provider.Font.mts() == 0 ? 65536u : 1330926671u, stream);
			EndMeasure(null);
		}

		private void AddTable(SortedDictionary<string, TableRecord> tables, string tag, TtfTableBase table)
		{
			// A null table is skipped silently; a tag already present makes Add throw
			// ArgumentException.
			if (table != null)
			{
				TableRecord record = new TableRecord();
				record.Tag = tag;
				table.dyv(out record.Data, out record.Length, out record.Checksum);
				tables.Add(tag, record);
			}
		}

		private void AddCffTable(SortedDictionary<string, TableRecord> tables, TtfCffTable cffTable)
		{
			if (cffTable == null)
			{
				return;
			}
			TableRecord record = new TableRecord();
			record.Tag = TtfCffTable.Tag;
			Aspose.Font.Cff.CffFont cffFont = (font as Aspose.Font.Ttf.TtfFont).CffFont as Aspose.Font.Cff.CffFont;
			// When the parsed CFF font exists and mkb() returns true, the table bytes are
			// regenerated from it; otherwise the table saves its own data, length and checksum.
			if (cffFont != null && cffFont.mkb())
			{
				MemoryStream memoryStream = new MemoryStream();
				using (memoryStream)
				{
					cffFont.Save(memoryStream);
				}
				// ToArray is valid after the stream is disposed, so the saved CFF bytes survive
				// the using block.
				byte[] array = memoryStream.ToArray();
				record.Data = array;
				record.Length = (uint)array.Length;
				record.Checksum = TtfTableBase.njp(array);
			}
			else
			{
				cffTable.Save(out record.Data, out record.Length, out record.Checksum);
			}
			tables.Add(record.Tag, record);
		}

		internal static string PadTag(string tag)
		{
			// Tags are padded with spaces to four characters, e.g. "cvt" becomes "cvt "; a tag
			// longer than four makes the string constructor throw ArgumentOutOfRangeException.
			if (tag.Length == 4)
			{
				return tag;
			}
			string value = new string(' ', 4 - tag.Length);
			return tag + value;
		}

		public void BeginMeasure(MeasureToken token)
		{
			// The token is ignored; only the stream position matters.
			measureStart = stream.Position;
		}

		public void EndMeasure(MeasureToken token)
		{
			position = stream.Position - measureStart;
		}

		private sealed class HeadOffsetProvider
		{
			public Aspose.Font.Ttf.TtfFont Font;

			/// <summary>
			/// The record argument is ignored; the offset always comes from the font's head table.
			/// </summary>
			internal long GetHeadOffset(TableRecord record)
			{
				return Font.TtfTables.HeadTable.nae;
			}
		}

		private sealed class AltHeadOffsetProvider
		{
			public Aspose.Font.Ttf.TtfFont Font;

			internal long GetHeadOffset(TableRecord record)
			{
				return Font.TtfTables.HeadTable.nae;
			}
		}

		internal delegate long TableOffsetGetter(TableRecord record);

		internal sealed class TableRecord
		{
			public string Tag;

			public byte[] Data;

			public uint Checksum;

			public uint Length;

			public TableRecord()
			{
				Checksum = 0u;
				Length = 0u;
				Data = null;
				Tag = null;
			}
		}

		private sealed class OrdinalTagComparer : IComparer<string>
		{
			public int Compare(string x, string y)
			{
				return string.CompareOrdinal(x, y);
			}
		}
}

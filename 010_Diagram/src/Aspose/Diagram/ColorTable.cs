/*
 * Parses a TrueType cmap table, keeps the format 4 subtable of a platform 3 record with encoding
 * 0, 1 or 10 and, if present, a format 12 subtable, and can write both back. The constructor walks
 * the encoding records, jumps to each subtable by its offset from the table head and returns to
 * the record list afterwards. BuildCharMap expands the kept segments into one record per character
 * code, with metrics taken from a CellTable. InitializeSegments instead fills the segment arrays
 * from sorted code/glyph pairs, one segment per code. WriteTo emits a cmap header with one or two
 * encoding records, then the subtables.
 */
using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for CmapSubtable.
	/// </summary>
	internal sealed class ColorTable : PayloadWriter
	{
		/// <summary>
		/// Platform and encoding IDs of the record whose format 4 subtable was kept; IsUnicode
		/// tests this encoding ID and WriteTo writes both IDs back.
		/// </summary>
		private int _platformID, _platformEncodingID;
		private int _language;
		/// <summary>
		/// _segCountX2 holds twice the segment count, as the format 4 header stores it, so readers
		/// divide it by 2; the other three are the binary search hints, copied as read or computed
		/// by InitializeSegments.
		/// </summary>
		private int _segCountX2, _searchRange, _entrySelector, _rangeShift;
		private int[] _endCount, _startCount;
		private int[] _idDelta;
		/// <summary>
		/// Per segment: 0 means a glyph is code plus idDelta; any other value is a byte offset
		/// leading into _glyphIndexMap.
		/// </summary>
		private int[] _idRangeOffset;
		private int[] _glyphIndexMap;

		/// <summary>
		/// Set only after a format 12 subtable has been read completely; it decides whether
		/// BuildCharMap and WriteTo use the group arrays.
		/// </summary>
		private bool _hasFormat12;
		private int _format12PlatformID, _format12EncodingID;
		private int _format12Language;
		private int _groupCount;
		private int[] _startCharCode, _endCharCode, _startGlyphCode;

		/// <summary>
		/// Constructor method for CmapSubtable
		/// </summary>
		/// <param reader>reader positioned at the head of the cmap table</param>
		internal ColorTable(EndianReader reader) 
		{
			// Subtable offsets are relative to the cmap head, so its position is saved before
			// anything is read.
			int cmapOffset = (int)reader.GetBaseStream().Position;
			int version = reader.ReadUShort();
			if(version != 0)
				throw new InvalidOperationException(StringTable.GetString2(-231347675));
			int tableCount = reader.ReadUShort();

			bool found = false;
			// Each encoding record is 8 bytes: platform ID, encoding ID and a 32-bit offset.
			for(int i = 0; i < tableCount; i++) 
			{
				int platformID = reader.ReadUShort();
				int platformEncodingID = reader.ReadUShort();
				int offset = reader.ReadInt();

				// only Microsoft symbol, Unicode BMP and UCS-4 encodings are read
				if(platformID != 3)
					continue;
				if(platformEncodingID != 0 && platformEncodingID != 1 && platformEncodingID != 10)
					continue;

				// Saved so the loop can resume at the next encoding record after jumping into the
				// subtable.
				int returnPosition = (int)reader.GetBaseStream().Position;
				int subtableStart = cmapOffset + offset;
				reader.GetBaseStream().Position = subtableStart;
				int format = reader.ReadUShort();
				// If several accepted records point at format 4 subtables, the last one read
				// overwrites the earlier values.
				if(format == 4)
				{
					_platformID = platformID;
					_platformEncodingID = platformEncodingID;
					// Rewound to the subtable head because readFormat4 reads and checks the format
					// field itself.
					reader.GetBaseStream().Position = subtableStart;
					readFormat4(reader);
					reader.GetBaseStream().Position = returnPosition;
					found = true;
				}
				else if(format == 12)
				{
					_format12PlatformID = platformID;
					_format12EncodingID = platformEncodingID;
					reader.GetBaseStream().Position = subtableStart;
					// A failing format 12 read is swallowed: the flag is cleared, the format 4
					// result stands, and the finally block restores the record list position
					// either way.
					try
					{
						readFormat12(reader);
					}
					catch
					{
						_hasFormat12 = false;
					}
					finally
					{
						reader.GetBaseStream().Position = returnPosition;
					}
				}
				else
				{
					reader.GetBaseStream().Position = returnPosition;
				}
			}

			// A table is rejected when no accepted record has a format 4 subtable, even if a
			// format 12 subtable was read.
			if(!found)
				throw new InvalidOperationException(StringTable.GetString2(-231347710));
		}

		/// <summary>
		/// Read a format 4 (segment mapping) subtable.
		/// </summary>
		private void readFormat4(EndianReader reader)
		{
			int subtableStart = (int)reader.GetBaseStream().Position;
			int format = reader.ReadUShort();
			if(format != 4)
				throw new InvalidOperationException(StringTable.GetString2(-231347461));
			int length = reader.ReadUShort();
			_language = reader.ReadUShort();
			this.SetSegmentCount(reader.ReadUShort());
			_searchRange = reader.ReadUShort();
			_entrySelector = reader.ReadUShort();
			_rangeShift = reader.ReadUShort();

			// The header stores twice the count, e.g. 10 for 5 segments.
			int segCount = GetSegmentCount() / 2;
			this.SetEndCodes(readUnsignedShortTable(reader, segCount));
			reader.ReadUShort(); // padBytes
			this.SetStartCodes(readUnsignedShortTable(reader, segCount));
			_idDelta = readShortTable(reader, segCount);
			_idRangeOffset = readUnsignedShortTable(reader, segCount);

			int subtableEnd = subtableStart + length;
			// Everything left up to the declared end is the glyph array; e.g. length 100 with 5
			// segments leaves 100 - 56 = 44 bytes, so 22 entries.
			int glyphArrayLength = (subtableEnd - (int)reader.GetBaseStream().Position) / 2;
			// When the stream holds at least 4 more bytes past the subtable's declared end, two
			// extra entries are read beyond that end.
			if(subtableEnd + 4 <= reader.GetBaseStream().Length)
				glyphArrayLength += 2;
			_glyphIndexMap = readUnsignedShortTable(reader, glyphArrayLength);
		}

		/// <summary>
		/// Read a format 12 (segmented coverage) subtable.
		/// </summary>
		private void readFormat12(EndianReader reader)
		{
			int format = reader.ReadUShort();
			if(format != 12)
				throw new InvalidOperationException(StringTable.GetString2(-231347461));
			reader.ReadUShort(); // reserved
			reader.ReadInt(); // length
			_format12Language = reader.ReadInt();
			int groupCount = reader.ReadInt();
			// Each group is 12 bytes, so a negative count or one larger than the remaining bytes
			// can hold is rejected before any array is allocated; e.g. 120 bytes remaining allow
			// at most 10 groups.
			long remaining = reader.GetBaseStream().Length - reader.GetBaseStream().Position;
			if(groupCount < 0 || groupCount > remaining / 12)
				throw new InvalidOperationException(StringTable.GetString2(-231347461));
			_groupCount = groupCount;
			_startCharCode = new int[_groupCount];
			_endCharCode = new int[_groupCount];
			_startGlyphCode = new int[_groupCount];
			for(int i = 0; i < _groupCount; i++)
			{
				_startCharCode[i] = reader.ReadInt();
				_endCharCode[i] = reader.ReadInt();
				_startGlyphCode[i] = reader.ReadInt();
			}
			_hasFormat12 = true;
		}

		/// <summary>
		/// Build the map from character codes to glyphs.
		/// </summary>
		/// <param cells>Source of the glyph metrics.</param>
		/// <returns>The glyph map.</returns>
		internal GlyphMap BuildCharMap(CellTable cells)
		{
			GlyphMap map = new GlyphMap(this.IsUnicode());
			int segCount = GetEndCodes().Length;
			// Every code from a segment's start to its end, inclusive, yields one record.
			for(int seg = 0; seg < segCount; seg++)
			{
				for(int code = GetStartCodes()[seg]; code <= GetEndCodes()[seg]; code++)
				{
					int glyph;
					// Code 65535 always maps to glyph 0.
					if(code == 65535)
					{
						glyph = 0;
					}
					else if(_idRangeOffset[seg] == 0)
					{
						// Arithmetic is modulo 65536 and idDelta is signed: code 65 with delta -29
						// gives 36; code 10 with delta -20 gives 65526.
						glyph = (code + _idDelta[seg]) & 0xFFFF;
						if(glyph == 65535)
							glyph = 0;
					}
					else if(_idRangeOffset[seg] == 65535)
					{
						glyph = 0;
					}
					else
					{
						// idRangeOffset is a byte offset from the segment's own slot; halving
						// gives words, and subtracting segCount - seg moves from that slot to the
						// start of _glyphIndexMap, which follows the array. E.g. segCount 4, seg
						// 1, offset 8, code start+2: 4 + 2 - 4 + 1 = 3.
						int index = _idRangeOffset[seg] / 2 + (code - GetStartCodes()[seg]) - segCount + seg;
						glyph = _glyphIndexMap[index];
						// A 0 from the array stays 0; any other glyph gets idDelta added modulo
						// 65536.
						if(glyph != 0)
							glyph = (glyph + _idDelta[seg]) & 0xFFFF;
					}

					ValuePair metrics = cells.uki(glyph);
					DimensionBox rec = new DimensionBox(code, glyph, metrics.First, metrics.Second);
					map.Add(rec);
					if(rec.Second() == 0)
						map.SetDefault(rec);
				}
			}

			// Format 12 groups only add codes at or above 65536; everything below comes from the
			// format 4 segments.
			if(_hasFormat12)
			{
				// Groups are walked from the last back and the walk stops at the first group
				// ending below 65536, so supplementary groups are expected at the end of a
				// code-sorted list.
				for(int group = _groupCount - 1; group >= 0; group--)
				{
					if(_endCharCode[group] < 65536)
						break;
					for(int code = _startCharCode[group]; code <= _endCharCode[group]; code++)
					{
						// A group spanning 65535 and 65536 contributes only its upper part.
						if(code >= 65536)
						{
							// Glyphs run on from the group's start glyph; e.g. start code 0x1F600
							// with start glyph 900 maps 0x1F602 to 902.
							int glyph = _startGlyphCode[group] + (code - _startCharCode[group]);
							ValuePair metrics = cells.uki(glyph);
							DimensionBox rec = new DimensionBox(code, glyph, metrics.First, metrics.Second);
							map.Add(rec);
						}
					}
				}
			}
			return map;
		}

		/// <summary>
		/// Create segment table from raw data.
		/// </summary>
		/// <param dt2>Sorted character code to glyph index pairs</param>
		internal void InitializeSegments(SortedObjectList dt2) {
			// The last pair must be code 65535 mapped to glyph 0; otherwise one of two exceptions
			// is thrown.
			int endIndex = dt2.GetCount() - 1;
			if(dt2.GetKeyAt(endIndex) != 65535) { // this is a MacRoman encoded font
				throw new InvalidOperationException(StringTable.GetString2(-231347502));
			}
			if((int)dt2.GetValueAt(endIndex) != 0) { // this font does not comply				
				throw new InvalidOperationException(StringTable.GetString2(-231347867));
			}
			int count = dt2.GetCount();
			this.SetSegmentCount(count * 2);
			// searchRange is twice the largest power of two not above count; e.g. count 5:
			// floor(log2 5) = 2, so 8, entrySelector log2(4) = 2 and rangeShift 10 - 8 = 2.
			_searchRange = 2 << (int)Math.Floor(Math.Log(count) / Math.Log(2));
			_entrySelector = (int)(Math.Log(_searchRange / 2d) / Math.Log(2));
			_rangeShift = 2 * count - _searchRange;
			this.SetEndCodes(new int[count]); // _endCount
			this.SetStartCodes(new int[count]); // _startCount
			_idDelta = new int[count];
			_idRangeOffset = new int[count];
			// With zero range offsets and no glyph array, every glyph is reached through idDelta
			// alone.
			_glyphIndexMap = new int[0];
			for(int i = 0; i < dt2.GetCount(); i++) {
				int startIndex = dt2.GetKeyAt(i);
				int glyphIndex = (int)dt2.GetValueAt(i);
				GetEndCodes()[i] = startIndex;
				GetStartCodes()[i] = startIndex;
				// Stores glyph - code so that BuildCharMap's code + idDelta gives the glyph back;
				// e.g. code 65 with glyph 36 stores -29.
				_idDelta[i] = glyphIndex - startIndex; // inverted to work properly
			}					
		}

        
        internal override void WriteTo(BlockWriter2 t2s_mgr)
        {
            int pStart = (int)t2s_mgr.GetStream().Position;
            // Header: version 0, then one encoding record, or two when format 12 data is present.
            t2s_mgr.WriteInt16(0);
            t2s_mgr.WriteInt16(_hasFormat12 ? 2 : 1);

            // Platform header
            t2s_mgr.WriteInt16(_platformID);
            t2s_mgr.WriteInt16(_platformEncodingID);
            // The first subtable follows the 4-byte header and 8 bytes per record, so it starts at
            // 12 or 20.
            t2s_mgr.WriteUInt32(_hasFormat12 ? 20u : 12u); // Offset to subtable

            if (_hasFormat12)
            {
                t2s_mgr.WriteInt16(_format12PlatformID);
                t2s_mgr.WriteInt16(_format12EncodingID);

                // The format 12 subtable follows the format 4 one, whose length is 16 header
                // bytes, four arrays of segCount words and the glyph array; e.g. 5 segments and 22
                // glyphs give 16 + 40 + 44 = 100, so offset 120.
                int offset = 20 + 16 + GetSegmentCount() * 4 + _glyphIndexMap.Length * 2;
                t2s_mgr.WriteUInt32((uint)offset);
            }

            writeFormat4(t2s_mgr);
            if (_hasFormat12)
            {
                writeFormat12(t2s_mgr);
            }
        }


		private void writeFormat4(BlockWriter2 t2s_mgr) 
		{			
			t2s_mgr.WriteInt16(4); // Format of subtable

			int length = 16 + GetSegmentCount() * 4 + _glyphIndexMap.Length * 2; 
			t2s_mgr.WriteInt16(length);

			t2s_mgr.WriteInt16(_language);
			t2s_mgr.WriteInt16(GetSegmentCount());
			t2s_mgr.WriteInt16(_searchRange);
			t2s_mgr.WriteInt16(_entrySelector);
			t2s_mgr.WriteInt16(_rangeShift);

			writeTable(GetEndCodes(), t2s_mgr);
			// Reserved pad word between end and start codes, matching what readFormat4 skips.
			t2s_mgr.WriteInt16(0);
			writeTable(GetStartCodes(), t2s_mgr);
			writeTable(this._idDelta, t2s_mgr);
			writeTable(this._idRangeOffset, t2s_mgr);
			writeTable(this._glyphIndexMap, t2s_mgr);			
		}

		private void writeFormat12(BlockWriter2 t2s_mgr)
		{
			t2s_mgr.WriteUInt16((ushort)12); // Format of subtable
			t2s_mgr.WriteUInt16((ushort)0); // reserved

			// 16 header bytes plus 12 bytes per group.
			int length = 16 + _groupCount * 3 * 4;
			t2s_mgr.WriteInt32(length);
			t2s_mgr.WriteInt32(_format12Language);
			t2s_mgr.WriteInt32(_groupCount);
			for(int i = 0; i < _groupCount; i++)
			{
				t2s_mgr.WriteInt32(_startCharCode[i]);
				t2s_mgr.WriteInt32(_endCharCode[i]);
				t2s_mgr.WriteInt32(_startGlyphCode[i]);
			}
		}
		/// <summary>
		/// Read Unsigned short type table.
		/// </summary>
		/// <param reader>The source reader.</param>
		/// <param length>Number of values to read.</param>
		/// <returns>A table with Unsigned short type value.</returns>
		private static int[] readUnsignedShortTable(EndianReader reader, int length) {
			int[] ret = new int[length];
			for(int i = 0; i < length; i++)
				ret[i] = reader.ReadUShort();
			return ret;
		}
		/// <summary>
		/// Read short type table.
		/// </summary>
		/// <param reader>The source reader.</param>
		/// <param length>Number of values to read.</param>
		/// <returns>A table with short type value.</returns>
		private static int[] readShortTable(EndianReader reader, int length) {
			int[] ret = new int[length];
			for(int i = 0; i < length; i++)
				ret[i] = reader.ReadShort();
			return ret;
		}
		/// <summary>
		/// Write a table
		/// </summary>
		/// <param tab>Storage for table</param>
		/// <param t2s_mgr>Target writer</param>
		private static void writeTable(int[] tab, BlockWriter2 t2s_mgr) {
			// Every value is written with WriteInt16, whether it is a signed idDelta or an
			// unsigned code.
			foreach(int i in tab) 
				t2s_mgr.WriteInt16(i);
		}

		internal bool IsUnicode()
		{
			// True only when the kept encoding ID is 0.
			return _platformEncodingID == 0;
		}

		internal int GetSegmentCount()
		{
			return _segCountX2;
		}

		internal void SetSegmentCount(int value)
		{
			_segCountX2 = value;
		}

		internal int[] GetEndCodes()
		{
			return _endCount;
		}

		internal void SetEndCodes(int[] value)
		{
			_endCount = value;
		}

		internal int[] GetStartCodes()
		{
			return _startCount;
		}

		internal void SetStartCodes(int[] value)
		{
			_startCount = value;
		}

		internal bool HasFormat12()
		{
			return _hasFormat12;
		}

		internal void SetHasFormat12(bool value)
		{
			_hasFormat12 = value;
		}

		internal int GetGroupCount()
		{
			return _groupCount;
		}

		internal void SetGroupCount(int value)
		{
			_groupCount = value;
		}

		internal int[] GetGroupStartCodes()
		{
			return _startCharCode;
		}

		internal void SetGroupStartCodes(int[] value)
		{
			_startCharCode = value;
		}

		internal int[] GetGroupEndCodes()
		{
			return _endCharCode;
		}

		internal void SetGroupEndCodes(int[] value)
		{
			_endCharCode = value;
		}

	}
}

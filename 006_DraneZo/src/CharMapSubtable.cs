/*
 * Reads, expands and writes a character-map subtable made of groups, each holding a start code, an
 * end code and the glyph assigned to the start code. Read fills the group array that
 * BuildSymbolMap, MeasureChar and OnSegmentEnd all depend on, so Read must run first. Codes inside
 * a group map to consecutive glyph numbers counted from the group's start.
 */
using System;
using System.Xml.XPath;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Facades;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed class CharMapSubtable : CharEncoder
{
	[SkipPort(true)]
	internal override void Read(ReaderAdapter reader)
	{
		uint tableLength = reader.ReadBigEndianUInt32();
		this.language = reader.ReadBigEndianUInt32();
		uint groupCount = reader.ReadBigEndianUInt32();
		// Each group takes 12 bytes after a 16-byte header. A length of 40 allows at most
		// (40-16)/12 = 2 groups, and a length under 16 allows none.
		uint maxGroups = (tableLength >= 16U) ? (tableLength - 16U) / 12U : 0U;
		if (groupCount > maxGroups)
		{
			throw new FormatException("The cmap subtable group count exceeds the subtable length.");
		}
		this.segments = new CharMapSubtable.CharMapSegment[(int)groupCount];
		for (int i = 0; i < (int)groupCount; i++)
		{
			this.segments[i] = new CharMapSubtable.CharMapSegment();
			this.segments[i].StartCode = reader.ReadBigEndianUInt32();
			this.segments[i].EndCode = reader.ReadBigEndianUInt32();
			this.segments[i].GlyphOffset = reader.ReadBigEndianUInt32();
		}
		base.Read(reader);
	}

	internal override SymbolMap BuildSymbolMap(PackedTable table)
	{
		SymbolMap map = new SymbolMap(((LookupSet)this.GetTarget()).HasVerticalSubtables());
		for (int i = 0; i < this.segments.Length; i++)
		{
			CharMapSubtable.CharMapSegment segment = this.segments[i];
			uint code = segment.StartCode;
			// Enumerates every code in the group, capped at 0x10FFFF. Codes of 65535 and above get
			// glyph 0 instead of a computed one.
			while (code < segment.EndCode + 1U && code <= 0x10FFFFU)
			{
				int mapped;
				if (code < 65535U)
				{
					int glyph = (int)this.MapCode(code, segment.GlyphOffset, segment.StartCode);
					mapped = glyph;
				}
				else
				{
					mapped = 0;
				}
				int glyphId = mapped;
				WordPair pair = table.GetEntry(glyphId);
				CodeRange range = new CodeRange((char)code, glyphId, pair.Index, pair.Value);
				map.AddEntry(range);
				// The entry whose start is 0 also becomes the map's fallback.
				bool isStart = range.GetStart() == 0;
				if (isStart)
				{
					map.SetFallback(range);
				}
				code += 1U;
			}
		}
		return map;
	}

	internal override void OnSegmentEnd(BinaryPacker writer)
	{
		// Writes format number 12, a zero reserved word and a zero length placeholder, which is
		// patched at the end.
		writer.WriteUInt16(12);
		writer.WriteUInt16(0);
		writer.WriteUInt32(0U);
		writer.WriteUInt32(this.language);
		writer.WriteUInt32((uint)this.segments.Length);
		int i = 0;
		while (i < this.segments.Length)
		{
			writer.WriteUInt32(this.segments[i].StartCode);
			writer.WriteUInt32(this.segments[i].EndCode);
			writer.WriteUInt32(this.segments[i].GlyphOffset);
			i++;
		}
		// The patched length is the stream's absolute position, so it equals the subtable size
		// only when the stream starts at this subtable. After the patch the position is left at 8.
		uint length = (uint)writer.GetStream().Position;
		writer.GetStream().Position = 4L;
		writer.WriteUInt32(length);
	}

	public override int MeasureChar(char ch)
	{
		// Scans the groups linearly and stops once ch falls before a group's start, which relies
		// on groups being in ascending order. With a group 0x20–0x7E at glyph 3, 'A' (0x41) maps
		// to 3 + 0x41 - 0x20 = 36. An unmatched ch returns 0.
		int i = 0;
		while (i < this.segments.Length)
		{
			bool inSegment = ch >= this.segments[i].StartCode && ch <= this.segments[i].EndCode;
			if (inSegment)
			{
				return (int)this.MapCode((uint)ch, this.segments[i].GlyphOffset, this.segments[i].StartCode);
			}
			bool beforeSegment = ch < this.segments[i].EndCode && ch < this.segments[i].StartCode;
			if (beforeSegment)
			{
				break;
			}
			i++;
		}
		return 0;
	}

	internal CharMapSubtable.CharMapSegment[] GetSegments()
	{
		return this.segments;
	}

	private uint MapCode(uint code, uint glyphOffset, uint startCode)
	{
		return glyphOffset + code - startCode;
	}

	private CharMapSubtable.CharMapSegment[] segments;

	private uint language;

	internal sealed class CharMapSegment
	{
		public uint StartCode;

		public uint EndCode;

		public uint GlyphOffset;
	}
}

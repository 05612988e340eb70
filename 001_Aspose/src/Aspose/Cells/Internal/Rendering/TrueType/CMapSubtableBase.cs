/*
 * Shared base for cmap subtables. It keeps the platform and encoding ids and the language field,
 * builds the notdef glyph, and supplies big-endian helpers that read and write arrays of 16-bit
 * values widened to int. Subclasses implement loading, glyph building, full mapping, subsetting
 * and writing against these fields.
 */
using Aspose.Cells.Internal.Rendering.TrueType;


namespace Aspose.Cells.Internal.Rendering.TrueType
{
	internal abstract class CMapSubtableBase
	{
		protected int Language = 0;
		internal int PlatformId;
		internal int EncodingId;

		internal CMapSubtableBase(int platformId, int encodingId)
		{
			this.PlatformId = platformId;
			this.EncodingId = encodingId;
		}

		/// <summary>
		/// The notdef glyph is filed under code 0xFFFF with glyph index 0. It takes glyph 0's
		/// advance width and left side bearing.
		/// </summary>
		protected TTGlyph GetNotdefGlyph(HorizontalMetrics hMetrics)
		{
			HorizontalMetric hMetric = hMetrics.GetHMetric(0);
			TTGlyph notdefGlyph = new TTGlyph(
				0xffff, //default notdef.
				0, //always 0 for notdef.
				hMetric.AdvanceWidth,
				hMetric.LeftSideBearing);
			return notdefGlyph;
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void Load(BigEndianBinaryReader reader);

		protected static int[] ReadUInt16Array(BigEndianBinaryReader reader, int count)
		{
			int[] result = new int[count];
			for (int i = 0; i < count; i++)
			{
				result[i] = reader.ReadUInt16();
			}
			return result;
		}

		protected static int[] ReadInt16Array(BigEndianBinaryReader reader, int count)
		{
			int[] result = new int[count];
			for (int i = 0; i < count; i++)
				result[i] = reader.ReadInt16();
			return result;
		}
		/// <summary>
		/// Writes each value as a 16-bit field in array order, with no count prefix; callers write
		/// any length themselves.
		/// </summary>
		protected static void WriteInt16Array(int[] data, BigEndianBinaryWriter writer)
		{
			foreach (int i in data)
			{
				writer.WriteInt16((int)i);
			}
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal abstract void Write(BigEndianBinaryWriter writer, int CMapStart);

		internal abstract TTGlyphHashtable BuildGlyphs(HorizontalMetrics hMetrics);

		internal abstract void Subset(SortedIntegerList charsToNewGlyphIndexes);

		internal abstract SortedIntegerList CreateFullMapping(TTGlyphHashtable glyphs);

	}
}

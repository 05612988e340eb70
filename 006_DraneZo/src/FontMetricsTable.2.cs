/*
 * Holds a font table's summary metrics as fields, reads them from a BinaryInput in a fixed order
 * and writes them back in the same order. When the table is owned, WriteTo first recomputes
 * lastCharIndex, maxExtent and the two minimum bearings from the source's horizontal metrics and
 * each glyph's bounds, then serializes; otherwise base serialization is used. CopyFrom copies
 * every field from another instance of this table type and rejects other block types.
 */
using System.IO;

internal sealed class FontMetricsTable : SerializableBlock
{
	internal FontMetricsTable(FontTableRecord record, FontFile2 fontFile) : base(record, fontFile)
	{
		// An instance that has not been read yet holds a scale of 1 rather than 0.
		scale = 1f;
	}

	public static string GetTag()
	{
		return StringTable5.Lookup(-844871633);
	}

	public float GetScale()
	{
		return scale;
	}

	public ushort GetWeightClass()
	{
		return weightClass;
	}

	internal void SetWeightClass(ushort value)
	{
		weightClass = value;
	}

	public ushort GetLastCharIndex()
	{
		return lastCharIndex;
	}

	public short GetMinRightBearing()
	{
		return minRightBearing;
	}

	internal void SetMinRightBearing(short value)
	{
		minRightBearing = value;
	}

	public short GetMinLeftBearing()
	{
		return minLeftBearing;
	}

	internal void SetMinLeftBearing(short value)
	{
		minLeftBearing = value;
	}

	public short GetMaxExtent()
	{
		return maxExtent;
	}

	internal void SetMaxExtent(short value)
	{
		maxExtent = value;
	}

	public short GetAscender()
	{
		return ascender;
	}

	internal void SetAscender(short value)
	{
		ascender = value;
	}

	public short GetDescender()
	{
		return descender;
	}

	internal void SetDescender(short value)
	{
		descender = value;
	}

	public short GetLineGap()
	{
		return lineGap;
	}

	public short GetWinDescent()
	{
		return winDescent;
	}

	public short GetWinAscent()
	{
		return winAscent;
	}

	public short GetTypoLineGap()
	{
		return typoLineGap;
	}

	public short GetXHeight()
	{
		return xHeight;
	}

	internal override void ReadFields(BinaryInput input)
	{
		// Seeks to the position given by GetDataLength before reading. The reads below must keep
		// the same order and widths as WriteTo, or every later field shifts in a round trip.
		input.Seek(GetDataLength());
		scale = input.ReadFixed();
		ascender = input.ReadFWord();
		descender = input.ReadFWord();
		lineGap = input.ReadFWord();
		lastCharIndex = input.ReadUFWord();
		minLeftBearing = input.ReadFWord();
		minRightBearing = input.ReadFWord();
		maxExtent = input.ReadFWord();
		winAscent = input.ReadInt16();
		winDescent = input.ReadInt16();
		xHeight = input.ReadInt16();
		// Four 16-bit values are read and discarded; WriteTo writes zeros in their place.
		input.ReadInt16();
		input.ReadInt16();
		input.ReadInt16();
		input.ReadInt16();
		typoLineGap = input.ReadInt16();
		weightClass = input.ReadUInt16();
		// The base read runs only after this table's own fields have been read.
		base.ReadFields(input);
	}

	internal override void WriteTo(out byte[] dataTemp, out uint sizeTemp, out uint latestTemp)
	{
		// Only an owned table is rebuilt from its fields; otherwise the base class produces the
		// bytes.
		if (IsOwned())
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (BinaryStreamWriter writer = new BinaryStreamWriter(memoryStream, true))
				{
					// This must run before the writes so that the recomputed values are the ones
					// serialized.
					UpdateMetrics();
					writer.WriteFixed(scale);
					writer.WriteFWord(ascender);
					writer.WriteFWord(descender);
					writer.WriteFWord(lineGap);
					writer.WriteUFWord(lastCharIndex);
					writer.WriteFWord(minLeftBearing);
					writer.WriteFWord(minRightBearing);
					writer.WriteFWord(maxExtent);
					writer.WriteInt16(winAscent);
					writer.WriteInt16(winDescent);
					writer.WriteInt16(xHeight);
					writer.WriteInt16(0);
					writer.WriteInt16(0);
					writer.WriteInt16(0);
					writer.WriteInt16(0);
					writer.WriteInt16(typoLineGap);
					writer.WriteUInt16(weightClass);
					FinishSerialize(writer, memoryStream, out dataTemp, out sizeTemp, out latestTemp);
				}
			}
		}
		else
		{
			base.WriteTo(out dataTemp, out sizeTemp, out latestTemp);
		}
	}

	internal override void CopyFrom(SerializableBlock source)
	{
		// A null source leaves this table unchanged. A source of another block type throws, with
		// this table's tag in the error.
		if (source == null)
		{
			return;
		}
		FontMetricsTable other;
		if ((other = (source as FontMetricsTable)) == null)
		{
			throw ExceptionFactory2.CreateTypedException(typeof(StringLookupException), ErrorInfo3.Create(ErrorCatalog.TableTypeMismatch.GetCode(), ErrorCatalog.TableTypeMismatch.GetMessage(), new object[]
			{
				GetTag()
			}));
		}
		scale = other.scale;
		weightClass = other.GetWeightClass();
		lastCharIndex = other.lastCharIndex;
		minLeftBearing = other.minLeftBearing;
		ascender = other.ascender;
		descender = other.descender;
		lineGap = other.lineGap;
		typoLineGap = other.typoLineGap;
		minRightBearing = other.minRightBearing;
		maxExtent = other.maxExtent;
		winAscent = other.winAscent;
		winDescent = other.GetWinDescent();
		xHeight = other.xHeight;
	}

	private void UpdateMetrics()
	{
		HorizontalMetricsTable.LongMetric metric;
		// lastCharIndex and maxExtent start at 0, so they can only grow to positive values. The
		// bearings start at 32767 (short.MaxValue), which marks "nothing seen yet".
		lastCharIndex = 0;
		maxExtent = 0;
		minLeftBearing = 32767;
		minRightBearing = 32767;
		try
		{
			if (GetSource().GetHorizontalMetrics() != null)
			{
				// With a single long metric, lastCharIndex takes its advance width, and the
				// minimum right bearing is that width minus the first left side bearing. For
				// example, advance 500 and bearing 20 give 480.
				if (GetSource().GetHorizontalMetrics().GetMetrics().GetCount() == 1)
				{
					metric = GetSource().GetHorizontalMetrics().GetMetrics().GetItem(0);
					lastCharIndex = metric.GetAdvanceWidth();
					if (GetSource().GetHorizontalMetrics().GetLeftSideBearings().Length != 0)
					{
						if (GetSource().GetHorizontalMetrics().GetLeftSideBearings()[0] < minLeftBearing)
						{
							short leftBearing = GetSource().GetHorizontalMetrics().GetLeftSideBearings()[0];
							minLeftBearing = leftBearing;
						}
						minRightBearing = (short)(lastCharIndex - minLeftBearing);
					}
				}
				else
				{
					// Walks every glyph index up to the glyph count. Indices that have a long
					// metric update all four values; the rest update only the left bearing, from
					// the trailing bearings array.
					for (int i = 0; i < GetSource().GetMaxProfile().GetGlyphCount(); i++)
					{
						GlyphMetrics glyph = GetReader().GetGlyphTable().GetGlyph((uint)i);
						if (i <= GetSource().GetHorizontalMetrics().GetMetrics().GetCount() - 1)
						{
							metric = GetSource().GetHorizontalMetrics().GetMetrics().GetItem(i);
							ushort advanceWidth = metric.GetAdvanceWidth();
							metric = GetSource().GetHorizontalMetrics().GetMetrics().GetItem(i);
							short leftBearing = metric.GetLeftSideBearing();
							metric = GetSource().GetHorizontalMetrics().GetMetrics().GetItem(i);
							if (metric.GetAdvanceWidth() > lastCharIndex)
							{
								lastCharIndex = advanceWidth;
							}
							if (leftBearing < minLeftBearing)
							{
								minLeftBearing = leftBearing;
							}
							// Right bearing is advance minus left bearing minus glyph width (xMax
							// - xMin). With advance 600, left 50, xMin 50 and xMax 500 it is
							// 600-50-450 = 100, and the extent below is 50+450 = 500.
							double rightBearing = advanceWidth - leftBearing - (glyph.GetBounds().GetXMax() - glyph.GetBounds().GetXMin());
							if (rightBearing < minRightBearing)
							{
								minRightBearing = (short)rightBearing;
							}
							double extent = leftBearing + (glyph.GetBounds().GetXMax() - glyph.GetBounds().GetXMin());
							if (extent > maxExtent)
							{
								maxExtent = (short)extent;
							}
						}
						else
						{
							// Glyphs past the long metrics map to the bearings array at i minus
							// the metric count; indices outside that array are skipped.
							int bearingIndex = i - GetSource().GetHorizontalMetrics().GetMetrics().GetCount();
							if (bearingIndex >= 0 && bearingIndex < GetSource().GetHorizontalMetrics().GetLeftSideBearings().Length && GetSource().GetHorizontalMetrics().GetLeftSideBearings()[bearingIndex] < minLeftBearing)
							{
								minLeftBearing = GetSource().GetHorizontalMetrics().GetLeftSideBearings()[bearingIndex];
							}
						}
					}
				}
			}
		}
		finally
		{
			// Runs even if the computation throws, so an untouched marker becomes 0 instead of
			// 32767 being written out.
			if (minLeftBearing == 32767)
			{
				minLeftBearing = 0;
			}
			if (minRightBearing == 32767)
			{
				minRightBearing = 0;
			}
		}
	}

	private float scale;

	private ushort weightClass;

	/// <summary>
	/// UpdateMetrics stores the largest advance width here, and it is read and written as an
	/// unsigned word.
	/// </summary>
	private ushort lastCharIndex;

	private short minLeftBearing;

	private short ascender;

	private short descender;

	private short lineGap;

	private short typoLineGap;

	private short minRightBearing;

	private short maxExtent;

	private short winAscent;

	private short winDescent;

	private short xHeight;
}

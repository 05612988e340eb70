using System;
using System.Collections.Generic;

internal sealed class ResourcePacker {
	                                    byte[] fontData, bodyData, trailerData;

/// <summary>
/// All three segments are run through CompressionHelper3 up front. Pack works only on these stored
/// arrays, never on the payload object.
/// </summary>
public ResourcePacker(SegmentedPayload a) {
		this.fontData = CompressionHelper3.Compress(a.prefixBytes);
		this.bodyData = CompressionHelper3.Compress(a.bodyBytes);
		this.trailerData = CompressionHelper3.Compress(a.trailerBytes);
	}

	public byte[] Pack() {
		ImageHeader2 sourceFont = new ImageHeader2(this.fontData);
		ContentWriter[] tables = this.BuildTables(sourceFont);
		return this.WriteFont(tables);
	}

	/// <summary>
	/// Table slots keep the source table order. The tables tagged LookupKey13, LookupKey27,
	/// LookupKey05 and LookupKey12 get placeholders here and are rebuilt after the loop, because
	/// they need tables that may come later in the directory.
	/// </summary>
	private ContentWriter[]                                                   BuildTables(ImageHeader2                    a) {
		GlyphDataBuilder.GlyphInfo trueTypeSubsetter;

		ContentWriter[] array2;
		VersionedHeader head = null;
		FontHeaderTable3 hmtx = null;
		FontHeader2 maxp = null;
		
		byte[] array3;
		Os2Table loca = null;
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		bool flag2;
		int num6 = 0;
		int num7 = 0;
		// The code assumes the tables tagged LookupKey03, LookupKey06, LookupKey04 and LookupKey08
		// are all present. Later steps dereference maxp, head, hmtx and loca without checking for
		// null.
		array2 = new ContentWriter[a.EntryCount];
		bool flag3 = false;
		flag2 = false;
		bool flag4 = false;
		foreach (TableRecord5 tableInfo in a.Entries) {
			int num8 = (int)tableInfo.Length;
			array3 = new byte[num8];
			Buffer.BlockCopy(this.fontData, (int)tableInfo.Offset, array3, 0, array3.Length);
			if (tableInfo.Tag == FourCcCodes.LookupKey03) {
				maxp = new FontHeader2(array3);
				array2[num7] = maxp;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey13) {
				num6 = num7;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey10) {
				array2[num7] = new ContentWriter(tableInfo.Tag, DeltaDecoder.UnpackDeltas(array3));
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey06) {
				head = new VersionedHeader(array3);
				array2[num7] = head;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey27) {
				num = num7;
				flag2 = true;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey04) {
				hmtx = new FontHeaderTable3(array3);
				array2[num7] = hmtx;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey05) {
				num2 = num7;
				flag4 = true;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey12) {
				flag3 = true;
				num3 = num7;
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey31) {
				array2[num7] = new ContentWriter(tableInfo.Tag, PayloadCodec.Decode(array3));
			}
			else if (tableInfo.Tag == FourCcCodes.LookupKey08) {
				loca = new Os2Table(array3);
				array2[num7] = loca;
			}
			// Deferred and unrecognised tags fall through to here and keep their raw bytes. This
			// means no slot is ever left null.
			if (array2[num7] == null) {
				array2[num7] = new ContentWriter(tableInfo.Tag, array3);
			}
			num7++;
		}
		// This step must run after the loop, because LookupTable needs the metric count from the
		// table tagged LookupKey04.
		if (flag4) {
			array2[num2] = new LookupTable(hmtx.MetricCount, array2[num2].Data);
		}
		// The table tagged LookupKey27 is transformed with the rebuilt LookupTable. Because of
		// that, this block must follow the flag4 block.
		if (flag2) {
			array2[num] = new ContentWriter(FourCcCodes.LookupKey27, MetricsTransformer.Transform((LookupTable)array2[num2], array2[num].Data, head.Flags, maxp.UnitsPerEm));
		}
		// The flag is written whether or not a table tagged LookupKey27 was found, so bit 4 is
		// cleared when it is absent.
		maxp.SetBit4(flag2);
		if (flag3) {
			// Rebuilding glyph data replaces both the offset slot (LookupKey13) and the data slot
			// (LookupKey12). It then copies the computed bounds and extremes into the header
			// tables.
			GlyphDataBuilder builder = new GlyphDataBuilder(array2[num3].Data, this.bodyData, this.trailerData);
			trueTypeSubsetter = builder.BuildGlyphInfo(head.Flags, (LookupTable)array2[num2]);
			array2[num6] = new ContentWriter(FourCcCodes.LookupKey13, trueTypeSubsetter.Offsets);
			array2[num3] = new ContentWriter(FourCcCodes.LookupKey12, trueTypeSubsetter.Data);
			maxp.SetGlyphDataFormat((short)((trueTypeSubsetter.UseLongOffsets != false) ? 1 : 0));
			maxp.SetXMax(trueTypeSubsetter.XMax);
			maxp.SetYMax(trueTypeSubsetter.YMax);
			maxp.SetXMin(trueTypeSubsetter.XMin);
			maxp.SetYMin(trueTypeSubsetter.YMin);
			head.SetSpacingB(trueTypeSubsetter.ComponentCount);
			head.SetSpacingA(trueTypeSubsetter.MaxInstructionLength);
			hmtx.SetFlags(trueTypeSubsetter.MaxLeftBearing);
			hmtx.SetLowestPpem(trueTypeSubsetter.MinLeftBearing);
			hmtx.SetDirectionHint(trueTypeSubsetter.MinRightBearing);
			hmtx.SetGlyphFormat(trueTypeSubsetter.MaxRightBearing);
			// This clamps the stored values inside the new vertical bounds. For example, a stored
			// 1200 with a YMax of 1000 becomes 1000.
			if (hmtx.GetRevisionMajor() > trueTypeSubsetter.YMax) {
				hmtx.SetRevisionMajor(trueTypeSubsetter.YMax);
			}
			if (hmtx.GetRevisionMinor() < trueTypeSubsetter.YMin) {
				hmtx.SetRevisionMinor(trueTypeSubsetter.YMin);
			}
		}
		if (loca.GetTypoDescender() > 0) {
			loca.SetTypoDescender(maxp.GetYMin());
		}
		return OrderTables(array2);
	}

	/// <summary>
	/// Known tags go first, in the fixed order below. Any other tags follow in their original
	/// order.
	/// </summary>
	private static ContentWriter[]                                            OrderTables(ContentWriter[] 				a) {
		string[] array = new string[]
		{
			FourCcCodes.LookupKey03,
			FourCcCodes.LookupKey04,
			FourCcCodes.LookupKey06,
			FourCcCodes.LookupKey08,
			FourCcCodes.LookupKey05,
			FourCcCodes.LookupKey29,
			FourCcCodes.LookupKey31,
			FourCcCodes.LookupKey27,
			FourCcCodes.LookupKey02,
			FourCcCodes.LookupKey11,
			FourCcCodes.LookupKey14,
			FourCcCodes.LookupKey10,
			FourCcCodes.LookupKey13,
			FourCcCodes.LookupKey12,
			FourCcCodes.LookupKey28,
			FourCcCodes.LookupKey07,
			FourCcCodes.LookupKey09,
			FourCcCodes.LookupKey26
		};
		ContentWriter[] array2 = new ContentWriter[a.Length];
		int num = 0;
		for (int i = 0; i < array.Length; i++) {
			string b = array[i];
			for (int j = 0; j < a.Length; j++) {
				if (a[j].Header.Tag == b) {
					array2[num] = a[j];
					num++;
					break;
				}
			}
		}
		for (int k = 0; k < a.Length; k++) {
			string tag = a[k].Header.Tag;
			bool flag = false;
			for (int l = 0; l < num; l++) {
				if (tag == array2[l].Header.Tag) {
					flag = true;
					break;
				}
			}
			if (!flag) {
				array2[num] = a[k];
				num++;
			}
		}
		return array2;
	}

	private byte[]                                                  WriteFont(ContentWriter[] 				a) {
		BufferWriter writer;

		BigEndianReader2 reader;
		byte[] array;
		// The directory takes 12 bytes, plus 16 bytes per table. For 10 tables that is 172 bytes.
		int i = 12 + 16 * a.Length;
		SortedList<uint, ContentWriter> sortedList;
		ushort entrySelector;

		ushort searchRange;

		FontHeader2 maxp;
		foreach (ContentWriter epd2 in a) {
			// Each table length is rounded up to a multiple of 4. For example, a length of 13
			// takes 16 bytes. The padding stays zero because the array is new.
			i += (int)(epd2.Header.Length + 4u - 1u & uint.MaxValue / 4 * 4);
		}
		array = new byte[i];
		int offset = 12 + 16 * a.Length;
		reader = new BigEndianReader2(array);
		foreach (ContentWriter epd3 in a) {
			epd3.Header.Offset = (uint)offset;
			reader.SetPosition(offset);
			Buffer.BlockCopy(epd3.Data, 0, array, offset, epd3.Data.Length);
			// The checksum sums whole big-endian words. A length that is not a multiple of 4 also
			// sums the zero padding.
			epd3.Header.Checksum = ComputeChecksum(reader, (int)epd3.Header.Length);
			offset += (int)(epd3.Header.Length + 4u - 1u & uint.MaxValue / 4 * 4);
		}
		// entrySelector is floor(log2 of the table count), and searchRange is 2 raised to that
		// power. For 18 tables this gives 4 and 16, so the header fields are 256 and (18-16)*16 =
		// 32.
		entrySelector = (ushort)(Math.Log10(a.Length) / Math.Log10(2.0));
		searchRange = (ushort)Math.Pow(2.0, (double)entrySelector);
		writer = new BufferWriter(array);
		writer.WriteInt32(65536);
		writer.WriteUInt16((ushort)a.Length);
		writer.WriteUInt16((ushort)(searchRange * 16));
		writer.WriteUInt16(entrySelector);
		writer.WriteUInt16((ushort)((a.Length - searchRange) * 16));
		maxp = null;
		// Directory records must be sorted by tag value. A duplicate tag would make SortedList.Add
		// throw.
		sortedList = new SortedList<uint, ContentWriter>();
		foreach (ContentWriter epd4 in a) {
			sortedList.Add(FourCcCodes.ParseFourCc(epd4.Header.Tag), epd4);
		}
		foreach (uint num in sortedList.Keys) {
			ContentWriter epd5 = sortedList[num];
			writer.WriteUInt32(FourCcCodes.ParseFourCc(epd5.Header.Tag));
			writer.WriteUInt32(epd5.Header.Checksum);
			writer.WriteUInt32(epd5.Header.Offset);
			writer.WriteUInt32(epd5.Header.Length);
			if (epd5.Header.Tag == FourCcCodes.LookupKey03) {
				maxp = (FontHeader2)epd5;
			}
		}
		// This works only because the 4 bytes at this offset are still zero when the file-wide sum
		// is taken. The result is then written into them.
		writer.SetPosition((int)maxp.Header.Offset + 8);
		reader.SetPosition(0);
		writer.WriteUInt32(2981146554u - ComputeChecksum(reader, reader.GetLength()));
		return array;
	}

	private static uint                                             ComputeChecksum(BigEndianReader2 				a, int 					b) {
		uint num = 0u;
		int num2 = 0;
		while (num2 < b) {
			num += a.ReadUInt32();
			num2 += 4;
		}
		return num;
	}
}

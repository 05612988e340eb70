/*
 * Builds the byte payloads of BIFF records for chart series, trendlines, error bars, shared
 * strings, sorting, sheet extensions, shared formulas, default column width and formula string
 * results. Each class sets Identifier, fills data at fixed offsets and sets Length, and most leave
 * the writing to the BIFFRecord base. SharedStringTableRecord and StringRecord override
 * WriteRecord to split long content into continuation records, and SortRecord writes an extra
 * record after its own. Several records allocate data only in a setter (SetCount,
 * SetShapePropsStream, SetSharedFormumla, SetDataSorterKey, SetSorter, SetDataSorter), so that
 * setter must run before writing. SharedStringTableRecord needs SetPool before WriteRecord; it
 * fills one buffer, flushes it whenever it is full, then writes an EXTSST record from the group
 * offsets it collected.
 */
using System;

namespace Aspose.Cells.Record
{
	
	/// <summary>
	/// Summary description for SerAuxTrendRecord.
	/// </summary>
	class SerAuxTrendRecord : BIFFRecord
	{
		/// <summary>
		/// Every byte starts at zero; SetTrendline fills the type code and order/period at 0-1, the
		/// intercept at 2-9, display flags at 10-11 and the forward and backward values at 12-27.
		/// </summary>
		internal SerAuxTrendRecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SERAUXTRENDRECORD;
			Length = 28;
			data = new byte[28];
		}

		internal void SetTrendline(Aspose.Cells.Charts.Trendline trendline)
		{
			// Default order/period of 1, which only MovingAverage and Polynomial overwrite; Linear
			// has no case, so it and Polynomial keep type code 0 in data[0].
			data[1] = 1;

			switch (trendline.Type)
			{
				case Aspose.Cells.Charts.TrendlineType.Exponential:
					data[0] = 1;
					break;
				case Aspose.Cells.Charts.TrendlineType.Logarithmic:
					data[0] = 2;
					break;
				case Aspose.Cells.Charts.TrendlineType.MovingAverage:
					data[0] = 4;
					// Period is cast to byte, so only its low 8 bits are kept.
					data[1] = (byte)trendline.Period;
					break;
				case Aspose.Cells.Charts.TrendlineType.Polynomial:
					data[1] = (byte)trendline.Order;
					break;
				case Aspose.Cells.Charts.TrendlineType.Power:
					data[0] = 3;
					break;
			}

			// The intercept takes 8 bytes in the machine byte order that BitConverter uses.
			Array.Copy(BitConverter.GetBytes(trendline.Intercept), 0, data, 2, 8);

			// Without a set intercept the copied bytes are overwritten with a fixed marker
			// pattern; data[6] keeps what the copy put there.
			if (!trendline.IsInterceptSet)
			{
				for (int i = 2 ; i < 6; i++)
					data[i] = 0xff;
				data[7] = 0x01;
				data[8] = 0xff;
				data[9] = 0xff;
			}


			if (trendline.DisplayEquation)
				data[10] = 0x01;
			if (trendline.DisplayRSquared)
				data[11] = 0x01;

			// Each copy takes 8 bytes, so Forward and Backward must convert to at least 8 bytes or
			// Array.Copy throws.
			Array.Copy(BitConverter.GetBytes(trendline.Forward), 0, data, 12, 8);
			Array.Copy(BitConverter.GetBytes(trendline.Backward), 0, data, 20, 8);

		}
	}

	/// <summary>
	/// Summary description for SerfmtRecord.
	/// </summary>
	class SerfmtRecord : BIFFRecord
	{
		/// <summary>
		/// Packs the options as bit flags in the first byte: smooth 0x01, bubble3D 0x02, shadow
		/// 0x04; the second byte stays 0.
		/// </summary>
		internal SerfmtRecord(bool smooth, bool shadow, bool bubble3D):base()
		{
			Identifier = (ushort)RecordType.rectype_SERFMT;
			Length = 2;
			data = new byte[2];
			if(smooth)
				data[0] |= 0x01;
			if(bubble3D)
				data[0] |= 0x02;
			if(shadow)
				data[0] |= 0x04;
		}
	}

	/// <summary>
	/// Summary description for SeriesListRecord.
	/// </summary>
	class SeriesListRecord : BIFFRecord
	{
		/// <summary>
		/// Length is set but data is not allocated; SetCount must run before the record is written.
		/// </summary>
		internal SeriesListRecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SERIESLIST;
			Length = 10;
		}

		/// <summary>
		/// Writes a 16-bit count followed by one 16-bit entry per series, numbered from 1, filling
		/// only the low byte of each. For count 3: Length 8 and data 03 00 01 00 02 00 03 00.
		/// </summary>
		internal void SetCount(int count)
		{
			Length = (short)(count * 2 + 2);
			data = new byte[Length];
			data[0] = (byte)count;
			for (int i = 1; i <= count; i++)
			{
				data[i * 2] = (byte)i;
			}
		}
	}

	/// <summary>
	/// Summary description for SeriesRecord.
	/// </summary>
	class SeriesRecord : BIFFRecord
	{
		/// <summary>
		/// Data-type codes at 0 (x values), 2 (values) and 8 (bubble sizes) start at 1; the count
		/// fields at 4, 6 and 10 stay 0 until a setter fills them.
		/// </summary>
		internal SeriesRecord(): base()
		{
			Identifier = (ushort)RecordType.rectype_SERIES;
			Length = 12;
			data = new byte[12];
			data[0] = 1;
			data[2] = 1;
			data[8] = 1;
		}

		/// <summary>
		/// Only a linear trendline changes the record, writing 2 into the x count at 4 and the
		/// value count at 6.
		/// </summary>
		internal void SetTrendline(Aspose.Cells.Charts.Trendline trendline)
		{
			switch (trendline.Type)
			{
				case Aspose.Cells.Charts.TrendlineType.Linear:
					data[4] = 2;
					data[6] = 2;
					break;
				default:
					break;

			}
		}

		/// <summary>
		/// Only custom error bars change the record. Plus display reads PlusValueParseData and
		/// every other display type reads MinusValueParseData; a null source returns with data
		/// unchanged.
		/// </summary>
		internal void SetErrorBar(Aspose.Cells.Charts.ErrorBar bar)
		{
			switch (bar.Type)
			{
				case Aspose.Cells.Charts.ErrorBarType.Custom :

					ushort count = 0;

					Aspose.Cells.Charts.ChartData pd = null;

					if (bar.DisplayType == Aspose.Cells.Charts.ErrorBarDisplayType.Plus)
					{
						pd = bar.PlusValueParseData;
					}
					else
					{
						pd = bar.MinusValueParseData;
					}

					if (pd == null)
					{
						return;
					}
						
					count = (ushort)pd.CountOfData;
					if (pd.DataType == Aspose.Cells.Charts.ChartDataType.ConstValue && !pd.IsNumberConst)
					{
						data[2] = 3;
					}
					// The same count, truncated to 16 bits, goes into the value count at 6 and the
					// x count at 4.
					Array.Copy(BitConverter.GetBytes(count), 0, data, 6, 2);

					Array.Copy(BitConverter.GetBytes(count), 0, data, 4, 2);

					break;
			}
		}

		/// <summary>
		/// Fills counts and type codes from the value, x-value and bubble-size sources. Offset 4 is
		/// always rewritten, so a count placed there earlier by SetTrendline or SetErrorBar is
		/// replaced; offset 6 changes only when ValuesParseData is set.
		/// </summary>
		internal void SetSeriesData(Aspose.Cells.Charts.Series series, Aspose.Cells.Charts.ChartType type)
		{
			ushort count = 0;

			ushort countOfValues = 0;
			if (series.ValuesParseData != null)
			{
				countOfValues = (ushort)series.ValuesParseData.CountOfData;
				if (series.ValuesParseData.DataType == Aspose.Cells.Charts.ChartDataType.ConstValue && !series.ValuesParseData.IsNumberConst)
				{
					data[2] = 3;
				}
				Array.Copy(BitConverter.GetBytes(countOfValues), 0, data, 6, 2);
			}

			count = 0;
			if (series.XValuesParseData != null)
			{
				count = (ushort)series.XValuesParseData.CountOfData;
				Aspose.Cells.Charts.ChartDataType type3 = series.XValuesParseData.DataType;
				bool isconst = ((type3 == Aspose.Cells.Charts.ChartDataType.ConstValue) && series.XValuesParseData.IsNumberConst);

				// The x count is clamped to the value count when there are more x values, the
				// chart type has no x values of its own, the x values come from cells and the
				// values are a valid local reference. Example: 10 x cells against 5 values writes
				// 5.
				if (count > countOfValues && !Aspose.Cells.Charts.ChartObjUtil.HasXValues(type))
				{
					if (series.XValuesParseData.DataType != Aspose.Cells.Charts.ChartDataType.ConstValue)
					{
						if (series.ValuesParseData != null && series.ValuesParseData.IsValidLocalRef)
							count = countOfValues;
					}
				}

				// Three cases mark the x data type as 3: a non-numeric constant, an error
				// reference holding cached strings, or a numeric constant whose list contains a
				// string element.
				if (type3 == Aspose.Cells.Charts.ChartDataType.ConstValue && !isconst)
				{
					data[0] = 3;
				}
				else if (type3 == Aspose.Cells.Charts.ChartDataType.CellAreaValue
					&& series.XValuesParseData.IsErrorRef
					&& series.XValuesParseData.ConainsCachedString)
				{
					data[0] = 3;
				}
				else if (type3 == Aspose.Cells.Charts.ChartDataType.ConstValue
					&& isconst
					&& series.XValuesParseData.NumberList != null)
				{
					System.Collections.ArrayList list = series.XValuesParseData.NumberList;
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is string)
						{
							data[0] = 3;
							break;
						}
					}

				}
			}

			// No x source, or one that reports zero, falls back to the value count.
			if (count == 0)
			{
				count = countOfValues;
			}
			Array.Copy(BitConverter.GetBytes(count), 0, data, 4, 2);

			// Bubble sizes are written only for bubble types; a missing or empty source falls back
			// to the value count, and a non-numeric constant sets data[8] to 3.
			if (Aspose.Cells.Charts.ChartObjUtil.IsBubble(type))
			{
				count = 0;
				if (series.BubbleSizesParseData != null)
				{
					count = (ushort)series.BubbleSizesParseData.CountOfData;
					if (series.BubbleSizesParseData.DataType == Aspose.Cells.Charts.ChartDataType.ConstValue
						&& !series.BubbleSizesParseData.IsNumberConst)
					{
						data[8] = 3;
					}
				}

				if (count == 0)
				{
					count = countOfValues;
				}
				Array.Copy(BitConverter.GetBytes(count), 0, data, 10, 2);
			}
		}
	}
	/// <summary>
	/// Summary description for SeriesTextRecord.
	/// </summary>
	class SeriesTextRecord : BIFFRecord
	{
		/// <summary>
		/// Null or empty text gives 4 zero bytes. Otherwise the text is cut to 255 characters so
		/// its count fits the byte at data[2], and stored as UTF-16 after flag byte 1. Example:
		/// "Sales" gives 10 text bytes and Length 14.
		/// </summary>
		internal SeriesTextRecord(string text):base()
		{
			Identifier = (ushort)RecordType.rectype_SERIESTEXT;
			if(text == null || text == string.Empty)
			{
				Length = 4;
				data = new byte[4];
			}
			else
			{
				if(text.Length > 255)//limit excel max length of string in series text is 255
					text = text.Substring(0,255);
				byte[] temp = System.Text.Encoding.Unicode.GetBytes(text);
				Length = (short)(4 + temp.Length);
				data = new byte[Length];
				data[2] = (byte)text.Length;
				data[3] = 0x01;
				Array.Copy(temp, 0, data, 4, temp.Length);
			}
		}
	}

	/// <summary>
	/// Summary description for SerParentRecord.
	/// </summary>
	class SerParentRecord : BIFFRecord
	{
		internal SerParentRecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SERPARENT;
			Length = 2;
			data = new byte[2];
		}
		/// <summary>
		/// Copies both bytes of index over the whole payload in machine byte order.
		/// </summary>
		internal void SetIndex(ushort index)
		{
			Array.Copy(BitConverter.GetBytes(index), data, 2);
		}

	}

	/// <summary>
	/// Summary description for SetupRecord.
	/// </summary>
	class SetupRecord : BIFFRecord
	{
		/// <summary>
		/// Only the identifier is assigned; data and Length are not set here.
		/// </summary>
		internal SetupRecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SETUP;
		}
	}


	/// <summary>
	/// Summary description for ShapePropsStreamRecord.
	/// </summary>
	class ShapePropsStreamRecord : BIFFRecord
	{
		internal ShapePropsStreamRecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SHAPEPROPSSTREAM;
		}

		/// <summary>
		/// Keeps the caller's array as the payload without copying it, so later changes to xmlData
		/// show in the record.
		/// </summary>
		internal void SetShapePropsStream(byte[] xmlData)
		{
			Length = (short)xmlData.Length;
			data = xmlData;
		}
	}


	/// <summary>
	/// Summary description for SharedStringTableRecord.
	/// </summary>
	class SharedStringTableRecord : BIFFRecord
	{
		/// <summary>
		/// Total number of string uses for the SST header; SetPool raises it to at least the unique
		/// count.
		/// </summary>
		private uint sum = 0;
		/// <summary>
		/// One OFFSET per group start, handed to EXTSSTRecord after all strings are written.
		/// </summary>
		private System.Collections.ArrayList groupList;
		/// <summary>
		/// Next free byte in data; bytes 0-3 are the record header, so payload starts at 4.
		/// </summary>
		internal int dataPointer;
		/// <summary>
		/// Strings per group; the first string of each group gets an OFFSET entry.
		/// </summary>
		private uint groupSize;
		/// <summary>
		/// Number of distinct strings; WriteRecord writes exactly this many entries, by SST index.
		/// </summary>
		private int distinctSum = 0;
		/// <summary>
		/// Matches any character outside 0-127; a match stores the string as UTF-16.
		/// </summary>
		private System.Text.RegularExpressions.Regex m_Regex;
		// this is only used with writing
		private Aspose.Cells.CellsSs.IStringPool m_StringTable = null;
		private Aspose.Cells.SaveOptions saveOptions;
		/// <summary>
		/// OFFSET of the latest group start, created in WriteRefString and read by WriteRecord
		/// right after that call.
		/// </summary>
		private OFFSET offset;
		internal SharedStringTableRecord(Aspose.Cells.SaveOptions saveOptions) : base()
		{
			Identifier = (ushort)RecordType.rectype_SST;
			Length = 8;
			groupList = new System.Collections.ArrayList();
			m_Regex = new System.Text.RegularExpressions.Regex("[^\u0000-\u007f]+");
			this.saveOptions = saveOptions;
		}
		/// <summary>
		/// groupSize is max(unique / 128 + 1, 8): 5000 unique strings give groups of 40, 500 give
		/// 8.
		/// </summary>
		internal void SetPool(Aspose.Cells.CellsSs.IStringPool stringTable)
		{
			m_StringTable = stringTable;
			distinctSum = stringTable.UniqueCount;
			sum = stringTable.TotalStringNumber;
			if (sum < distinctSum)
			{
				sum = (uint)distinctSum;
			}
			groupSize = (uint)Math.Max(distinctSum / 128 + 1, 8);
		}

		internal uint TotalStringNumber
		{
			set
			{
				sum = value;
			}

			get
			{
				return sum;
			}
		}

		internal uint UniqueCount
		{
			set
			{
				distinctSum = (int)value;
			}
			get
			{
				return (uint)distinctSum;
			}
		}

		/// <summary>
		/// Sets the 16-bit length at bytes 2-3 to dataPointer minus the 4 header bytes and writes
		/// only the used part of the buffer; callers reset dataPointer afterwards.
		/// </summary>
		internal void WriteToStream(Aspose.Cells.Xls.DataOutStream outStream)
		{
			Array.Copy (System.BitConverter.GetBytes(dataPointer - 4), 0, data, 2, 2);
			outStream.WriteData(data, dataPointer);
		}

		/// <summary>
		/// The buffer is 4 header bytes plus 8224 payload bytes. data[0] = 0xfc with data[1] = 0
		/// gives the SST type; each flush after the first switches data[0] to 0x3c, the BIFF
		/// continuation type.
		/// </summary>
		internal override void WriteRecord(Aspose.Cells.Xls.DataOutStream outStream)
		{
			data = new byte[8228];
			data[0] = 0xfc;
			dataPointer = 4;

			Array.Copy (System.BitConverter.GetBytes(sum), 0, data, dataPointer, 4);
			Array.Copy (System.BitConverter.GetBytes(distinctSum), 0, data, dataPointer + 4, 4);
			dataPointer += 8;
			// Strings go out in SST index order; the OFFSET is added after WriteRefString because
			// that call creates it for a group start.
			for (int i = 0; i < distinctSum; ++i)
			{
				Aspose.Cells.RefString temp = m_StringTable.GetBySST(i);
				bool group = ((i % (int)groupSize) == 0);
				WriteRefString(temp, group, outStream);
				if (group)
				{
					groupList.Add(offset);
				}
			}

			// Flushes the last partly filled record before the EXTSST record that indexes it.
			WriteToStream(outStream);
			data = null;
			m_StringTable = null;
			EXTSSTRecord extSst = new EXTSSTRecord();
			extSst.WriteRecord(outStream, groupList);
			// groupList is set to null, so each instance supports a single WriteRecord call.
			groupList.Clear();
			groupList = null;
			dataPointer = distinctSum = 0;
			sum = 0;
		}

		/// <summary>
		/// Appends one string: 16-bit character count, option byte, optional run count and phonetic
		/// size, characters, format runs, phonetic block. Any part that overflows is split into
		/// continuation records; the header itself never is.
		/// </summary>
		internal void WriteRefString(Aspose.Cells.RefString r, bool group, Aspose.Cells.Xls.DataOutStream outStream)
		{
			// Header bytes that must fit in the current record: 2 for the count and 1 for the
			// option byte, plus 2 for a run count and 4 for a phonetic size when present.
			int RECORD_OVERHEAD = 3;
			byte[] richTextData = null;
			byte[] phoneticData = null;
			byte[] dest;
			// Stays true for one-byte ASCII text and becomes false when the text is stored as
			// UTF-16.
			bool useUnicde = true;
			byte option = 0;
			int charLength = 1;

			// A null pool entry still takes its slot so later SST indexes stay aligned, written as
			// a one-byte compressed string.
			if (r == null)
			{
				// write out an entry for a null ref string
				dest = new byte[] {0x72};
			}
			else
			{
				string text = r.Value;
				// With Excel restrictions checked, text is cut to 32767 characters before its
				// length is taken.
				if (saveOptions.CheckExcelRestriction && text.Length > 32767)
				{
					text = text.Substring(0, 32767);
				}
				charLength = text.Length;
				// Option bits: 0x04 phonetic block (only when BiffBlock is non-null), 0x08 format
				// runs, 0x01 UTF-16 text.
				if (r.IsPhoneticText)
				{
					PhoneticString phoneticString = (PhoneticString)r;
					phoneticData = phoneticString.BiffBlock;
					if (phoneticData != null)
					{
						RECORD_OVERHEAD += 4;
						option |= 0x04;
					}
					if (r.IsRichText)
					{
						option |= 0x08;
						RECORD_OVERHEAD += 2;
						richTextData = phoneticString.formatRuns;
					}
				}
				else if (r.IsRichText)
				{
					option |= 0x08;
					RECORD_OVERHEAD += 2;
					RichText rt = (RichText)r;
					richTextData = rt.formatRuns;
				}
				System.Text.RegularExpressions.Match m;
				m = m_Regex.Match(text);
				if (m.Success)
				{
					// multibyte characters
					if (text.Length == 1) //special treat for the char length is 1.
					{
						// A one-character string is encoded straight from its UTF-16 code unit.
						dest = BitConverter.GetBytes((short)text[0]);
					}
					else
					{
						dest = System.Text.Encoding.Unicode.GetBytes(text);
					}
					useUnicde = false;
					option |= 0x01;
				}
				else
				{
					// ASCII text only
					dest = System.Text.Encoding.ASCII.GetBytes(text);
				}
			}
			// If even the header cannot fit, flush first so the header lands whole in a
			// continuation record.
			if (dataPointer + RECORD_OVERHEAD >= data.Length)
			{
				WriteToStream(outStream);
				data[0] = 0x3c;
				dataPointer = 4;
			}
			// Position is where this string will sit in the stream once the buffer is flushed;
			// Offset is its place inside the current record.
			if (group)
			{
				offset = new OFFSET();

				offset.Position = (uint) (outStream.GetCurStreamPos() + dataPointer);

				offset.Offset = (ushort)dataPointer;
			}

			// When a phonetic string's parts would overflow this record, it starts in a new one
			// and its group offset moves with it.
			if (phoneticData != null)
			{
				int len = 3 + dest.Length;
				if (richTextData != null)
					len += 2 + richTextData.Length;
				len += 4 + phoneticData.Length;
				if (dataPointer + len > data.Length)
				{
					WriteToStream(outStream);
					data[0] = 0x3c;
					dataPointer = 4;
					if (group)
					{
						offset.Position = (uint) (outStream.GetCurStreamPos() + dataPointer);
						offset.Offset = (ushort)dataPointer;
					}
				}
			}

			Array.Copy(BitConverter.GetBytes(charLength), 0, data, dataPointer, 2);
			dataPointer += 2;
			data[dataPointer++] = option;
			if (richTextData != null)
			{
				// Each format run is 4 bytes, so the run count is the byte length divided by 4.
				Array.Copy(BitConverter.GetBytes(richTextData.Length / 4), 0, data, dataPointer, 2);
				dataPointer += 2;
			}

			if (phoneticData != null)
			{
				Array.Copy(BitConverter.GetBytes(phoneticData.Length), 0, data, dataPointer, 4);
				dataPointer += 4;
			}

			// Overflowing text fills the current record, flushes it, and continues in records that
			// each begin with a repeated option byte.
			if (dest.Length + dataPointer > data.Length)
			{
				if (useUnicde)
				{
					// write partial string
					int dataPart1 = data.Length - dataPointer;
					System.Array.Copy(dest, 0, data, dataPointer, dataPart1);
					dataPointer += dataPart1;
					WriteToStream(outStream);
					data[0] = 0x3c;
					// Option byte 0 marks the continuation as one byte per character, so text
					// resumes at offset 5.
					data[4] = 0x0;
					dataPointer = 5;

					int toCopy = dataPart1;
                    dataPart1 = dest.Length - dataPart1;
					while (true)
					{
						// Full pieces of 8223 bytes fill the buffer exactly (5 + 8223 = 8228); the
						// final piece stays buffered for the runs and phonetic data.
						if (dataPart1 + 1 > 8224)
						{
							System.Array.Copy(dest, toCopy, data, 5, 8223);
							dataPart1 -= 8223;
							toCopy += 8223;
							dataPointer = 5 + 8223;
							WriteToStream(outStream);
						}
						else
						{
							System.Array.Copy(dest, toCopy, data, 5, dataPart1);
							dataPointer = 5 + dataPart1;
							break;
						}
					}
				}
				else
				{
					// write partial string
					// shouldn't be writing partial utf16 characters.
					int dataPart1 = data.Length - dataPointer;
					// if the orginal size is even and the data space is odd, write an even amount
					if ((dataPart1 % 2) == 1)
						dataPart1 --;
					// Example: 20000 UTF-16 bytes with dataPointer 8000 write 228 here, then 8222,
					// 8222 and a last 3328, ending at dataPointer 5333.
					System.Array.Copy(dest, 0, data, dataPointer, dataPart1);
					dataPointer += dataPart1;
					WriteToStream(outStream);
					data[0] = 0x3c;
					// Option byte 1 keeps the continued text marked as UTF-16.
					data[4] = 0x1;
					dataPointer = 5;

					int toCopy = dataPart1;
					dataPart1 = dest.Length - dataPart1;
					while (true)
					{
						// Pieces of 8222 bytes stay even, so no character is split.
						if (2 + dataPart1 > 8224)
						{
							System.Array.Copy(dest, toCopy, data, 5, 8222);
							dataPart1 -= 8222;
							toCopy += 8222;
							dataPointer = 5 + 8222;
							WriteToStream(outStream);
						}
						else
						{
							System.Array.Copy(dest, toCopy, data, 5, dataPart1);
							dataPointer = 5 + dataPart1;
							break;
						}
					}
				}
			}
			else
			{
				System.Array.Copy(dest, 0, data, dataPointer, dest.Length);
				dataPointer += dest.Length;
			}

			if (richTextData != null)
			{
				if (richTextData.Length + dataPointer > data.Length)
				{
                    // only write in sets of 4
                    int do4 = ((data.Length - dataPointer) / 4) * 4;
					// When not even one run fits, all runs move to the next record.
					if(do4 != 0)
					{
						System.Array.Copy(richTextData, 0, data, dataPointer, do4);
						dataPointer += do4;
					}
					WriteToStream(outStream);
					// Run continuations carry no option byte, so the runs resume at offset 4.
					data[0] = 0x3c;
					if(do4 != 0)
					{
						System.Array.Copy(richTextData, do4, data, 4, richTextData.Length - do4);
						dataPointer = richTextData.Length - do4 + 4;
					}
					else
					{
						System.Array.Copy(richTextData, 0, data, 4, richTextData.Length);
						dataPointer = richTextData.Length + 4;
					}
				}
				else
				{
					System.Array.Copy(richTextData, 0, data, dataPointer, richTextData.Length);
					dataPointer += richTextData.Length;
				}
			}

			// write the phonetic data

			if (phoneticData != null)
			{
				if (phoneticData.Length + dataPointer > data.Length)
				{
					// We're too near the end of the buffer for this string.  Write it all out and start over.
					int firstLen = data.Length - dataPointer;

					System.Array.Copy(phoneticData, 0, data, dataPointer, firstLen);
					dataPointer += firstLen;

					WriteToStream(outStream);
					data[0] = 0x3c;
					dataPointer = 4;

					int offset0 = firstLen;
					firstLen = phoneticData.Length - firstLen;
					// The phonetic block may split at any byte; full 8224-byte pieces fill the
					// buffer before each flush and the last piece stays buffered.
					while (true)
					{
						if (firstLen > 8224)
						{
							System.Array.Copy(phoneticData, offset0, data, 4, 8224);

							firstLen -= 8224;
							offset0 += 8224;
							dataPointer = data.Length;

							WriteToStream(outStream);
						}
						else
						{
							System.Array.Copy(phoneticData, offset0, data, 4, firstLen);
							dataPointer = firstLen + 4;
							break;
						}
					}
				}
				else
				{
					System.Array.Copy(phoneticData, 0, data, dataPointer, phoneticData.Length);
					dataPointer += phoneticData.Length;
				}
			}
		}
	}


	/// <summary>
	/// Summary description for SheetExtRecord.
	/// </summary>
	class SheetExtRecord : BIFFRecord
	{
		/// <summary>
		/// Theme colors use the 40-byte form, adding colorIndex's low byte at 20 and the color
		/// written by CF12Record.WriteCFColor from 24; other colors use 20 bytes. data[12] repeats
		/// the chosen length.
		/// </summary>
		public SheetExtRecord(int colorIndex, InternalColor c):base()
		{
			Identifier = (ushort)RecordType.rectype_SHEETEXT;
			if (c.ColorType == ColorType.Theme)
			{
				Length = 40;
				data = new byte[40];
				data[12] = 40;
				data[20] = (byte)colorIndex;
			}
			else
			{
				Length = 20;
				data = new byte[20];
				data[12] = 20;
			}

			data[0] = 0x62;
			data[1] = 0x08;			

			// The color index is stored as 4 bytes at offset 16 in both forms.
			Array.Copy(BitConverter.GetBytes(colorIndex), 0, data, 16, 4);

			if (c.ColorType == ColorType.Theme)
			{
				CF12Record.WriteCFColor(c, data, 24);
			}
		}

		/// <summary>
		/// Always the 40-byte form: analogousIndex as 4 bytes at 16 and its low byte at 20, the
		/// color from 24.
		/// </summary>
		public SheetExtRecord(int analogousIndex, int analogousColor, InternalColor c) : base()
		{
			Identifier = (ushort)RecordType.rectype_SHEETEXT;
			Length = 40;
			data = new byte[40];
			data[0] = 0x62;
			data[1] = 0x08;
			data[12] = 40;
			Array.Copy(BitConverter.GetBytes(analogousIndex), 0, data, 16, 4);
			data[20] = (byte)analogousIndex;

			CF12Record.WriteCFColor(c, data, 24);
		}
	}

	/// <summary>
	/// Summary description for SHRFMLARecord.
	/// </summary>
	class SHRFMLARecord : BIFFRecord
	{
		internal SHRFMLARecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SHRFMLA;
		}

		/// <summary>
		/// Payload is an 8-byte range header then the parsed formula: first and last row as 16-bit
		/// values, first and last column as single bytes, data[6] zero.
		/// </summary>
		internal void SetSharedFormumla(Aspose.Cells.FormulaModel.FormulaCellExp sharedFormula)
		{
			byte[] postFix = sharedFormula.ExpFormula;
			Length = (short)(postFix.Length + 8);
			data = new byte[Length];
			CellArea area = sharedFormula.FormulaRange;
			Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, data, 0, 2);
			Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, data, 2, 2);
			data[4] = (byte)area.StartColumn;
			data[5] = (byte)area.EndColumn;

			// Cell count is rows times columns cast to a byte: rows 2-4 by columns 1-3 give 9,
			// while 300 cells would store 44.
			data[7] = (byte)((area.EndRow - area.StartRow + 1) * (area.EndColumn - area.StartColumn + 1));
			Array.Copy(postFix, 0, data, 8, postFix.Length);
		}
	}
	/// <summary>
	/// Summary description for SIIndexRecord.
	/// </summary>
	class SIIndexRecord : BIFFRecord
	{
		internal SIIndexRecord(byte id):base()
		{
			Identifier = (ushort)RecordType.rectype_SIINDEX;
			Length = 2;
			data = new byte[2];
			data[0] = id;
		}
	}

	/// <summary>
	/// Summary description for SortCondRecord.
	/// </summary>
	class SortCondRecord : BIFFRecord
	{
		internal SortCondRecord()
		{
			Identifier = (ushort)RecordType.rectype_SORTCOND;
		}

		/// <summary>
		/// The fixed part is 42 bytes; a value sort with a custom list appends one flag byte and
		/// the list in UTF-16. Example: an 8-character list adds 17 bytes, Length 59.
		/// </summary>
		internal void SetDataSorterKey(Aspose.Cells.DataSorterKey key, Aspose.Cells.CellArea ca)
		{
			int len = 42;
			byte[] temp = null;
			if (key.Type == Aspose.Cells.SortOnType.Value)
			{
				string st = key._customList;
				if (!Aspose.Cells.StringUtility.IsNullOrEmpty(st))
				{
					temp = System.Text.Encoding.Unicode.GetBytes(st);
					len += temp.Length + 1;
				}
			}
			
			Length = (short)len;
			data = new byte[len];
			data[0] = 0x7f;
			data[1] = 0x08;
			if (key.Order == Aspose.Cells.SortOrder.Descending)
			{
				data[12] |= 0x01;
			}
			switch (key.Type)
			{
				case Aspose.Cells.SortOnType.Value :
				{
					if(temp != null)
					{
						// The list length at 38 counts characters, half the UTF-16 byte count;
						// flag 1 at 42 precedes them.
						Array.Copy(BitConverter.GetBytes(temp.Length / 2), 0, data, 38, 4);
						data[42] = 0x01;
						Array.Copy(temp, 0, data, 43, temp.Length);
					}
				}
					break;
				case Aspose.Cells.SortOnType.Icon :
					// Icon sorts add 0x06 to the flags, with the icon set type at 30 and the icon
					// id at 34.
					data[12] |= 0x06;
					Array.Copy(BitConverter.GetBytes(Aspose.Cells.EnumHelper.ToIconSetTypeIntValue (key.IconSetType)), 0, data, 30, 4);
					Array.Copy(BitConverter.GetBytes(key.IconId), 0, data, 34, 4);
					break;
			}

			// The range is four 32-bit values from offset 14: start row, end row, start column,
			// end column.
			Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, data, 14, 4);
			Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, data, 18, 4);
			Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, data, 22, 4);
			Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, data, 26, 4);
		}
	}
	/// <summary>
	/// Summary description for SortDataRecord.
	/// </summary>
	class SortDataRecord : BIFFRecord
	{
		internal SortDataRecord():base()
		{
			Identifier = (ushort)RecordType.rectype_SORTDATA;
		}

		/// <summary>
		/// Fixed 38 bytes: flags at data[12], the range as four 32-bit values from 14 and the key
		/// count at 30.
		/// </summary>
		internal void SetSorter(Aspose.Cells.DataSorter sorter, Aspose.Cells.CellArea ca)
		{
			Length = (short)38;
			data = new byte[Length];
			data[0] = 0x95;
			data[1] = 0x08;
			if (sorter.SortLeftToRight)
			{
				data[12] |= 0x01;
			}
			if (sorter.CaseSensitive)
			{
				data[12] |= 0x02;
			}
			if (sorter.m_sortMethod != 0)
			{
				data[12] |= 0x04;
			}

			byte b = 0;
			if (sorter.Parent is Aspose.Cells.AutoFilter)
			{
				b = 2;
			}
			// A sorter owned by an AutoFilter puts 2 in bits 3-4, so data[12] gains 0x10.
			data[12] |= (byte)(b << 3);


			Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, data, 14, 4);
			Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, data, 18, 4);
			Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, data, 22, 4);
			Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, data, 26, 4);
			Array.Copy(BitConverter.GetBytes(sorter.Keys.Count), 0, data, 30, 4);
		}
	}

	/// <summary>
	/// Summary description for SortRecord.
	/// </summary>
	class SortRecord : BIFFRecord
	{
		internal bool HasSortData = false;
		internal SortRecord() : base()
		{
			Identifier = (ushort)RecordType.rectype_SORT;
		}


		/// <summary>
		/// Returns false with data unset when there are no keys or the first header is null;
		/// otherwise writes up to three headers and returns true.
		/// </summary>
		internal bool SetDataSorter(Aspose.Cells.DataSorter sorter)
		{
			if (sorter.Keys == null || sorter.Keys.Count == 0)
			{
				return false;
			}

			string st1 = null;
			string st2 = null;
			string st3 = null;
			// More than three keys set HasSortData; otherwise each case overwrites it, so only the
			// last key's header counts. Headers A and null give true; A and B give false.
			for (int i = 0; i < sorter.Keys.Count; i++)
			{
				Aspose.Cells.DataSorterKey key = sorter.Keys[i];
				if (i > 2)
				{
					HasSortData = true;
					break;
				}
				switch (i)
				{
					case 0 :
						st1 = key.Header;
						HasSortData = (st1 == null);
						break;
					case 1 :
						st2 = key.Header;
						HasSortData = (st2 == null);
						break;
					case 2 :
						st3 = key.Header;
						HasSortData = (st3 == null);
						break;
				}
			}

			if (st1 == null)
			{
				return false;
			}

			// Six fixed bytes, then one flag byte plus the encoded bytes for each header.
			int len = 6;
			byte[] temp1 = null, temp2 = null, temp3 = null;
			if (st1 != null)
			{
				temp1 = Aspose.Cells.Record.BiffStringHelper.GetStringData(st1);
				len += temp1.Length + 1 /* option */;
			}

			if (st2 != null)
			{
				temp2 = Aspose.Cells.Record.BiffStringHelper.GetStringData(st2);
				len += temp2.Length + 1 /* option */;
			}
			if (st3 != null)
			{
				temp3 = Aspose.Cells.Record.BiffStringHelper.GetStringData(st3);
				len += temp3.Length + 1 /* option */;

			}

			data = new byte[len];
			// Bits: 0x01 left to right, 0x02/0x04/0x08 descending for keys one to three, 0x10 case
			// sensitive, custom list order from bit 5, sort method at bit 10.
			short op = 0;
			if (sorter.SortLeftToRight)
			{
				op |= 0x01;
			}
			
			if (sorter.CaseSensitive)
			{
				op |= 0x10;
			}
			if (sorter.m_sortMethod != 0)
			{
				op |= 0x1 << 10;
			}
			int index = 5;
			if (temp1 != null)
			{
				// Each character count takes one byte at data[2], [3] or [4]; the flag before the
				// characters is 1 when the encoded length differs from the character count.
				data[2] = (byte)st1.Length;
				if (temp1.Length != st1.Length)
				{
					data[index] = 0x01;
				}
				if (sorter.Order1 == Aspose.Cells.SortOrder.Descending)
				{
					op |= 0x02;
				}
				index ++;
				Array.Copy(temp1, 0, data, index, temp1.Length);
				index += temp1.Length;
			}
			if (temp2 != null)
			{
				data[3] = (byte)st2.Length;
				if (temp2.Length != st2.Length)
				{
					data[index] = 0x01;
				}

				if (sorter.Order2 == Aspose.Cells.SortOrder.Descending)
				{
					op |= 0x04;
				}
				index ++;
				Array.Copy(temp2, 0, data, index, temp2.Length);
				index += temp2.Length;
			}
			if (temp3 != null)
			{
				data[4] = (byte)st3.Length;
				if (temp3.Length != st3.Length)
				{
					data[index] = 0x01;
				}
				if (sorter.Order3 == Aspose.Cells.SortOrder.Descending)
				{
					op |= 0x08;
				}
				index ++;
				Array.Copy(temp3, 0, data, index, temp3.Length);
				index += temp3.Length;
			}

			if (sorter.OrderInCustomList != 0)
			{
				op |= (short)(sorter.OrderInCustomList << 5);
			}


			Array.Copy(BitConverter.GetBytes(op), 0, data, 0, 2);
			Length = (short)len;

			return true;
		}

		internal byte[] Dimensions
		{
			set
			{
				dimensions = value;
			}
			get
			{
				return dimensions;
			}
		}

		private byte[] dimensions = null;
		/// <summary>
		/// After the base record, a non-null Dimensions array is written as an additional record:
		/// type 512, its length, then its bytes.
		/// </summary>
		internal override void WriteRecord(Aspose.Cells.Xls.DataOutStream stream)
		{
			base.WriteRecord (stream);

			if (dimensions != null)
			{
				// write dimensions
				stream.WriteShort(512);
				stream.WriteShort((short)dimensions.Length);
				stream.WriteData(dimensions);
			}
		}
	}

	/// <summary>
	/// Summary description for StandardWidthRecord.
	/// </summary>
	class StandardWidthRecord : BIFFRecord
	{
		/// <summary>
		/// Widths above 1 give width*256 + constValue, widths up to 1 give width*(256 +
		/// constValue), rounded half up; zero or negative leaves 0. Example: 8.43 with 0 gives
		/// 2158; 0.5 with 5 gives 131.
		/// </summary>
		internal StandardWidthRecord(double width, int constValue):base()
		{
			Identifier = (ushort)RecordType.rectype_STANDARDWIDTH;
			Length = 2;
			data = new byte[2];
			if(width > 0)
			{
				if (width > 1)
				{
					ushort u = (ushort)Math.Floor(width * 256 + constValue + 0.5);
					Array.Copy(BitConverter.GetBytes(u), data, 2);
				}
				else
				{
					ushort u = (ushort) Math.Floor(width * (256 + constValue) + 0.5);
					Array.Copy(BitConverter.GetBytes(u), data, 2);
				}

			}
		}
	}

	/// <summary>
	/// Summary description for StringRecord.
	/// </summary>
	class StringRecord : BIFFRecord
	{
		/// <summary>
		/// True when the encoded string has one byte per character, which sets how long text
		/// splits.
		/// </summary>
		private bool IsCompressed = true;
		private int SizeOfChars = 0;

		internal StringRecord(string stringValue):base()
		{
			Identifier = (ushort)RecordType.rectype_STRING;//519

			data = Aspose.Cells.Record.BiffStringHelper.GetStringData(stringValue);
			SizeOfChars = stringValue.Length;
			if(data != null)
				IsCompressed = data.Length == stringValue.Length;
		}

		/// <summary>
		/// Writes its own header, bytes 07 02 then the length, and a payload of 16-bit character
		/// count, option byte and characters.
		/// </summary>
		internal override void WriteRecord(Aspose.Cells.Xls.DataOutStream stream)
		{
			// Without data, writes a 3-byte payload holding a zero count and zero option.
			if (data == null)
			{
				data = new byte[7];
				data[0] = 0x07;
				data[1] = 0x02;
				data[2] = 3;
				stream.WriteData(data);
				return;
			}

			int totalDataLength = 3 + data.Length; // chars + outline level (1 short, 1 byte)

			byte[] recordHeader = new byte[7] {0x07, 0x02, 0, 0, 0, 0, 0};

			//Write string sizeof chars
			Array.Copy(BitConverter.GetBytes(SizeOfChars), 0, recordHeader, 4, 2);

			//Is stored in compressed format
			if (!IsCompressed) recordHeader[6] = 0x01;
			
			if (totalDataLength < 8224)
			{
				Array.Copy(BitConverter.GetBytes(3 + data.Length), 0, recordHeader, 2, 2);
				stream.WriteData(recordHeader);
				stream.WriteData(data);
			}
			else
			{
				// The first record holds 3 header bytes plus 8221 one-byte or 8220 UTF-16 bytes,
				// so UTF-16 splits stay even.
				int charLengthToWrite = IsCompressed ? 8221 : 8220;

				Array.Copy(BitConverter.GetBytes(3 + charLengthToWrite), 0, recordHeader, 2, 2);
				stream.WriteData(recordHeader);
				stream.WriteData(data, 0, charLengthToWrite);

				int charPointer = charLengthToWrite;
				// Each continuation holds an option byte plus up to 8223 or 8222 bytes, length
				// field 1 + chunk. Example: 20000 compressed characters go out as 8221, 8223 and
				// 3556.
				charLengthToWrite = IsCompressed ? 8223 : 8222;
				recordHeader = new byte[5] {0x3c, 0, 0, 0, 0};
				if (!IsCompressed) recordHeader[4] = 0x01;
				while (charPointer < data.Length) 
				{
					if (charLengthToWrite > (data.Length - charPointer))
					{
						charLengthToWrite = (data.Length - charPointer);
					}
					Array.Copy(BitConverter.GetBytes(1 + charLengthToWrite), 0, recordHeader, 2, 2);
					stream.WriteData(recordHeader);
					stream.WriteData(data, charPointer, charLengthToWrite);
					charPointer += charLengthToWrite;
				}				
			}
		}
	}
}

/*
 * Builds the variable-length pivot add-on records that share one 10-byte header: the bytes 100 and
 * 8 at offsets 0 and 4, a 16-bit length at offset 2 that counts everything after the first four
 * bytes, zeros at 6 and 7, then the sxc byte and the sxd byte at 8 and 9. Write0864ToBin is the
 * core encoder: it fills a caller-sized buffer and patches the length last, and RecordSize must
 * predict the same byte count for each pair. The Write... wrappers allocate with RecordSize,
 * encode, and hand the buffer to DataOutStream.WriteData. Write0864Record dispatches an (sxc, sxd)
 * pair to those wrappers, and the WriteIn... methods emit fixed sequences ending with the sxd 255
 * record.
 */
using System;
using System.Text;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Pivot.Record
{
	internal class SXAddlRecord
	{
		internal static void WriteRawRecord(DataOutStream stream, byte[] infoData)
		{
			// The payload goes at offset 8 after an 8-byte header, and bytes 6 and 7 stay zero; a
			// 6-byte infoData gives a 14-byte array whose length field holds 10.
			byte[] array = new byte[infoData.Length + 8];
			array[0] = 100;
			array[4] = 100;
			array[1] = 8;
			array[5] = 8;
			Array.Copy(BitConverter.GetBytes((ushort)(infoData.Length + 4)), 0, array, 2, 2);
			Array.Copy(infoData, 0, array, 8, infoData.Length);
			stream.WriteData(array);
		}

		internal static void WriteIntRecord(DataOutStream stream, int sxc, int sxd, int v)
		{
			// 16 bytes: the 10-byte header from WriteHeader with length 12, the int at offsets 10
			// to 13, and two trailing zero bytes.
			byte[] array = new byte[16];
			int destinationIndex = WriteHeader(array, 0, 12, sxc, sxd);
			Array.Copy(BitConverter.GetBytes(v), 0, array, destinationIndex, 4);
			destinationIndex += 6;
			stream.WriteData(array);
		}

		internal static void WriteStringRecord(DataOutStream stream, int sxc, int sxd, string strValue)
		{
			// The size is the 10-byte header plus 8 bytes of counts plus the encoded string; a
			// string of encoded length 5 gives 23 bytes and a length field of 19.
			int num = 10;
			num += 8 + BiffStringHelper.StringBytesLength(strValue);
			byte[] array = new byte[num];
			int num2 = WriteHeader(array, 0, num - 4, sxc, sxd);
			// The character count is written twice with four zero bytes between, the same layout
			// Write0864ToBin uses for sxd 0 under sxc 0 or 23.
			Array.Copy(BitConverter.GetBytes((short)strValue.Length), 0, array, num2, 2);
			Array.Copy(BitConverter.GetBytes(0), 0, array, num2 + 2, 4);
			num2 += 6;
			Array.Copy(BitConverter.GetBytes((short)strValue.Length), 0, array, num2, 2);
			num2 += 2;
			num2 += BiffStringHelper.WriteStringWithoutSize(array, num2, strValue);
			stream.WriteData(array);
		}

		internal static int Write0864ToBin(byte[] buffer, int offset0, byte sxc, byte sxd, object obj, double date)
		{
			int num = offset0;
			// num2 keeps the record start, so the length at offset 2 can be patched once the
			// variable payload is known.
			int num2 = num;
			buffer[num++] = 100;
			buffer[num++] = 8;
			// Skips the length field, which is filled in at the end.
			num += 2;
			buffer[num++] = 100;
			buffer[num++] = 8;
			buffer[num++] = 0;
			buffer[num++] = 0;
			buffer[num++] = sxc;
			buffer[num++] = sxd;
			switch (sxc)
			{
			case 0:
				switch (sxd)
				{
				case 0:
				{
					// A non-string obj writes nothing after the header.
					if (!(obj is string))
					{
						break;
					}
					string text = (string)obj;
					Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, num, 2);
					Array.Copy(BitConverter.GetBytes(0), 0, buffer, num + 2, 4);
					num += 6;
					Array.Copy(BitConverter.GetBytes((short)text.Length), 0, buffer, num, 2);
					num += 2;
					num += BiffStringHelper.WriteStringWithoutSize(buffer, num, text);
					break;
				}
				case 30:
				{
					// After the header come six zero bytes, the byte 50 and one zero byte, then a
					// 16-bit character count and the UTF-16 text, or a zero count for null; a
					// 4-character name gives 10 + 10 + 8 = 28 bytes, matching RecordSize.
					num += 6;
					buffer[num++] = 50;
					num++;
					if (obj != null)
					{
						string text2 = (string)obj;
						Array.Copy(BitConverter.GetBytes((short)text2.Length), 0, buffer, num, 2);
						num += 2;
						byte[] bytes = Encoding.Unicode.GetBytes(text2);
						Array.Copy(bytes, 0, buffer, num, bytes.Length);
						num += bytes.Length;
					}
					else
					{
						num += 2;
					}
					break;
				}
				case 2:
				{
					if (!(obj is PivotTable))
					{
						break;
					}
					PivotTable pivotTable = (PivotTable)obj;
					int num3 = 0;
					if (pivotTable._sxView.DisableFieldList)
					{
						num3 = 1;
					}
					// Three flag bytes then three zero bytes; the middle byte is 65, or 69 when
					// DisableFieldList adds its 4 bit.
					buffer[num++] = 2;
					buffer[num++] = (byte)(65 + (num3 << 2));
					buffer[num++] = 64;
					num += 3;
					break;
				}
				default:
					// Other sxd values, such as 25 and 255, write six zero bytes, giving a 16-byte
					// record.
					num += 6;
					break;
				}
				break;
			case 3:
				switch (sxd)
				{
				case 0:
					// obj must be a boxed int here, or the unboxing cast throws.
					Array.Copy(BitConverter.GetBytes((int)obj), 0, buffer, num, 4);
					num += 6;
					break;
				case 2:
					// The double sits 6 bytes into the payload and the payload is 22 bytes, so
					// this record is 32 bytes long.
					Array.Copy(BitConverter.GetBytes(date), 0, buffer, num + 6, 8);
					num += 22;
					break;
				case 52:
					buffer[num] = 1;
					num += 6;
					break;
				case 255:
					buffer[num] = 0;
					num += 6;
					break;
				}
				break;
			case 23:
				switch (sxd)
				{
				case 25:
				{
					if (!(obj is PivotField))
					{
						num += 6;
						break;
					}
					PivotField pivotField = (PivotField)obj;
					int num5 = 0;
					if (!pivotField.IsIncludeNewItemsInFilter)
					{
						num5 = 1;
					}
					int num4 = 0;
					if (pivotField.ShowCompact)
					{
						num4 = 1;
					}
					// ShowCompact sets the 8 bit and excluding new items from filters sets the 32
					// bit; with both set the byte is 40.
					buffer[num++] = (byte)((num4 << 3) + (num5 << 5));
					num += 5;
					break;
				}
				case 0:
				{
					if (!(obj is string))
					{
						break;
					}
					string text3 = (string)obj;
					Array.Copy(BitConverter.GetBytes((short)text3.Length), 0, buffer, num, 2);
					Array.Copy(BitConverter.GetBytes(0), 0, buffer, num + 2, 4);
					num += 6;
					Array.Copy(BitConverter.GetBytes((short)text3.Length), 0, buffer, num, 2);
					num += 2;
					num += BiffStringHelper.WriteStringWithoutSize(buffer, num, text3);
					break;
				}
				}
				break;
			}
			// The length counts the bytes after the first four; a 16-byte record stores 12.
			Array.Copy(BitConverter.GetBytes((short)(num - num2 - 4)), 0, buffer, num2 + 2, 2);
			return num - num2;
		}

		internal static int WriteGlobalToBin(byte[] buffer, int offset0, int streamId, double date)
		{
			// Writes the cache id, date and closing records back to back; the returned 16 + 32 +
			// 16 = 64 bytes equals RecordSizeInGlobal.
			int num = offset0;
			int num2 = num;
			num += Write0864ToBin(buffer, num, 3, 0, streamId, 0.0);
			num += Write0864ToBin(buffer, num, 3, 2, 0, date);
			num += Write0864ToBin(buffer, num, 3, byte.MaxValue, 0, 0.0);
			return num - num2;
		}

		internal static int RecordSizeInGlobal
		{
			get
			{
				int num = 0;
				num += RecordSize(3, 0, 0);
				num += RecordSize(3, 2, 0);
				return num + RecordSize(3, byte.MaxValue, 0);
			}
		}

		internal static int RecordSizeInPivot(string name)
		{
			// The id record sized for the given name, then two 16-byte records for sxd 2 and 255.
			int num = 0;
			num += RecordSize(0, 0, name);
			num += RecordSize(0, 2, 0);
			return num + RecordSize(0, byte.MaxValue, 0);
		}

		internal static int RecordSize(byte sxc, byte sxd, object obj)
		{
			// Every size starts from the 10-byte header, and each branch must mirror how far
			// Write0864ToBin advances for the same pair.
			int num = 10;
			switch (sxc)
			{
			case 0:
				switch (sxd)
				{
				case 0:
					num += 8 + BiffStringHelper.StringBytesLength((string)obj);
					break;
				case 30:
					if (obj != null)
					{
						// A fixed 10-byte block plus two bytes per UTF-16 character; a 5-character
						// name gives 30.
						num = num + 10 + 2 * ((string)obj).Length;
					}
					else
					{
						num += 10;
					}
					break;
				case 2:
				case 25:
				case byte.MaxValue:
					num += 6;
					break;
				}
				break;
			case 3:
				num += 6;
				if (sxd == 2)
				{
					// The date record gets 16 more bytes, 32 in all, because the double is written
					// at payload offset 6.
					num += 16;
				}
				break;
			case 23:
				if (sxd == 25)
				{
					num += 6;
				}
				break;
			}
			return num;
		}

		internal static void WriteInPivotToBin(DataOutStream stream, PivotTable table)
		{
			// Emits the same five records as WriteInPivotToBinBefore followed by
			// WriteInPivotToBinAfter, ending with the sxd 255 record.
			Write0864Record(stream, 0, 0, table, null);
			Write0864Record(stream, 0, 2, table, null);
			Write0864Record(stream, 0, 25, table, null);
			Write0864Record(stream, 0, 30, table, null);
			Write0864Record(stream, 0, byte.MaxValue, table, null);
		}

		/// <summary>
		/// Splitting the sequence lets other records be written between the sxd 25 and sxd 30
		/// records.
		/// </summary>
		internal static void WriteInPivotToBinBefore(DataOutStream stream, PivotTable table)
		{
			Write0864Record(stream, 0, 0, table, null);
			Write0864Record(stream, 0, 2, table, null);
			Write0864Record(stream, 0, 25, table, null);
		}

		internal static void WriteInPivotToBinAfter(DataOutStream stream, PivotTable table)
		{
			Write0864Record(stream, 0, 30, table, null);
			Write0864Record(stream, 0, byte.MaxValue, table, null);
		}

		private static int WriteHeader(byte[] buffer, int offset0, int size, int sxc, int sxd)
		{
			int num = offset0;
			int num2 = num;
			buffer[num++] = 100;
			buffer[num++] = 8;
			Array.Copy(BitConverter.GetBytes(size), offset0, buffer, num, 2);
			num += 2;
			buffer[num++] = 100;
			buffer[num++] = 8;
			buffer[num++] = 0;
			buffer[num++] = 0;
			// Returns the offset just past the header, 10 when offset0 is 0.
			buffer[num++] = (byte)sxc;
			buffer[num++] = (byte)sxd;
			return num;
		}

		internal static void WriteInCacheToBin(DataOutStream stream, PivotCache cache)
		{
			// table is null for these calls, and the sxc 3 branch of Write0864Record never reads
			// it.
			Write0864Record(stream, 3, 0, null, cache);
			Write0864Record(stream, 3, 52, null, cache);
			Write0864Record(stream, 3, byte.MaxValue, null, cache);
		}

		internal static void Write0864Record(DataOutStream stream, int sxc, int sxd, PivotTable table, PivotCache cache)
		{
			// Pairs not listed write nothing; the sxc 0 branches need a non-null table, and sxd 0
			// under sxc 3 needs a non-null cache.
			switch (sxc)
			{
			case 0:
				switch (sxd)
				{
				case 0:
					WriteSxAddlSXCViewSXDid(stream, table.Name);
					break;
				case 2:
					WriteSxAddlSXCViewSXDVer10Info(stream, table);
					break;
				case 25:
					WriteSxAddlSXCViewSXDVer12Info(stream, table);
					break;
				case 30:
					WriteSxAddlSXCViewSXDTableStyleClient(stream, table.PivotTableStyleName);
					break;
				case byte.MaxValue:
					WriteSxAddlSXCViewSXDEnd(stream);
					break;
				}
				break;
			case 3:
				switch (sxd)
				{
				case 0:
					WriteSxAddlSXCCacheSXDid(stream, cache.Id);
					break;
				case 52:
					WriteSxAddlSXCCacheSXDInvRefreshReal(stream);
					break;
				case byte.MaxValue:
					WriteSxAddlSXCCacheSXDEnd(stream);
					break;
				}
				break;
			}
		}

		internal static void WriteSxAddlSXCField12SXDVer12Info(DataOutStream stream, PivotField field)
		{
			int num = 0;
			if (!field.IsIncludeNewItemsInFilter)
			{
				num = 1;
			}
			int num2 = 0;
			if (field.ShowCompact)
			{
				num2 = 1;
			}
			// Same flag encoding as the sxc 23, sxd 25 branch of Write0864ToBin, but it goes
			// through WriteIntRecord, so the flags become the low byte of a 4-byte int.
			byte flags = (byte)((num2 << 3) + (num << 5));
			WriteIntRecord(stream, 23, 25, flags);
		}

		internal static void WriteSxAddlSXCViewSXDid(DataOutStream stream, string name)
		{
			byte[] array = new byte[RecordSize(0, 0, name)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 0, 0, name, 0.0);
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCCacheSXDid(DataOutStream stream, int id)
		{
			// id is boxed as an int, which both RecordSize and the cast in Write0864ToBin accept.
			byte[] array = new byte[RecordSize(3, 0, id)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 3, 0, id, 0.0);
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCCacheSXDInvRefreshReal(DataOutStream stream)
		{
			byte[] array = new byte[RecordSize(3, 52, null)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 3, 52, null, 0.0);
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCViewSXDTableStyleClient(DataOutStream stream, string name)
		{
			byte[] array = new byte[RecordSize(0, 30, name)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 0, 30, name, 0.0);
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCViewSXDVer10Info(DataOutStream stream, PivotTable table)
		{
			byte[] array = new byte[RecordSize(0, 2, null)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 0, 2, table, 0.0);
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCViewSXDVer12Info(DataOutStream stream, PivotTable pivotTable)
		{
			SxView sxView = pivotTable._sxView;
			// 16 bytes, as RecordSize(0, 25, ...) gives: Write0864ToBin fills the header and six
			// zero bytes, then the two flag words below overwrite offsets 10 to 13.
			byte[] array = new byte[16];
			int dstIndex = 0;
			dstIndex += Write0864ToBin(array, dstIndex, 0, 25, null, 0.0);
			dstIndex = 10;
			int num = 0;
			if (sxView.IsCompact)
			{
				num |= 1;
			}
			if (sxView.IsOutline)
			{
				num |= 2;
			}
			if (sxView.IsCompactData)
			{
				num |= 4;
			}
			if (sxView.IsDataOutline)
			{
				num |= 8;
			}
			if (sxView.IsDropZones)
			{
				num |= 0x10;
			}
			if (sxView.IsSingleFilterPerField)
			{
				num |= 0x80;
			}
			if (sxView.FieldListSortAscending)
			{
				num |= 0x100;
			}
			if (!sxView.CustomListSort)
			{
				num |= 0x400;
			}
			// Only the low two bytes of the int are copied; compact, outline and no custom list
			// sort give 0x403.
			Array.Copy(BitConverter.GetBytes(num), 0, array, dstIndex, 2);
			dstIndex += 2;
			num = 0;
			if (!sxView.ShowDrill)
			{
				num |= 0x10;
			}
			if (sxView.PrintDrill)
			{
				num |= 0x20;
			}
			if (sxView.ShowMemberPropertyTips)
			{
				num |= 0x40;
			}
			if (!sxView.ShowDataTips)
			{
				num |= 0x80;
			}
			int indent = sxView.Indent;
			if (indent != 0)
			{
				// Indent fills the bits from 8 upward; an indent of 2 adds 0x200.
				num |= indent << 8;
			}
			if (!sxView.ShowHeaders)
			{
				num |= 0x8000;
			}
			Array.Copy(BitConverter.GetBytes(num), 0, array, dstIndex, 2);
			dstIndex += 2;
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCViewSXDEnd(DataOutStream stream)
		{
			byte[] array = new byte[RecordSize(0, byte.MaxValue, null)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 0, byte.MaxValue, null, 0.0);
			stream.WriteData(array);
		}

		internal static void WriteSxAddlSXCCacheSXDEnd(DataOutStream stream)
		{
			byte[] array = new byte[RecordSize(3, byte.MaxValue, null)];
			int offset0 = 0;
			Write0864ToBin(array, offset0, 3, byte.MaxValue, null, 0.0);
			stream.WriteData(array);
		}
	}
}

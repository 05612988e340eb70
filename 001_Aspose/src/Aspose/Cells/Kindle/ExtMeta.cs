/*
 * Builds three lookup tables from an extended metadata block. Records start at offset 12, and each
 * one holds a 4-byte id, a 4-byte size that counts those 8 header bytes, and a payload. The
 * IdMapping tables are checked in order (string, value, hex) to pick which table an id goes into.
 * Records with ids in none of them are skipped.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.Kindle
{
	internal class ExtMeta
	{
		public Hashtable IdValueMap;

		public Hashtable IdStringMap;

		public Hashtable IdHexMap;

		public ExtMeta(byte[] ext)
		{
			IdValueMap = new Hashtable();
			IdStringMap = new Hashtable();
			IdHexMap = new Hashtable();
			uint length = AzwUtil.GetUInt32(ext, 4);
			uint recordCount = AzwUtil.GetUInt32(ext, 8);
			int offset = 12;
			// Offset moves ahead by the whole record size. A record of size 12 at offset 12 puts
			// the next record at offset 24.
			for (uint index = 0u; index < recordCount; index++)
			{
				int id = (int)AzwUtil.GetUInt32(ext, offset);
				int size = (int)AzwUtil.GetUInt32(ext, offset + 4);
				if (IdMapping.IDMapStrings.ContainsKey(id))
				{
					string text = Encoding.UTF8.GetString(AzwUtil.SubArray(ext, offset + 8, size - 8));
					if (IdStringMap.ContainsKey(id))
					{
						// A repeated string id is merged only for ids 100 and 517. It is joined
						// with "&", and any "&" inside the new text becomes a fullwidth "＆" so the
						// separator stays unique. Other repeats keep their first value.
						if (id == 100 || id == 517)
						{
							IdStringMap[id] = IdStringMap[id]?.ToString() + "&" + text.Replace("&", "＆");
						}
					}
					else
					{
						IdStringMap.Add(id, text);
					}
				}
				else if (IdMapping.IdMapValues.ContainsKey(id))
				{
					long value = 0L;
					// The payload is size minus 8 bytes: 1, 2, 4 or 8 bytes. Any other size stores
					// 0.
					switch (size)
					{
					case 9:
						value = (int)AzwUtil.GetUInt8(ext, offset + 8);
						break;
					case 10:
						value = (int)AzwUtil.GetUInt16(ext, offset + 8);
						break;
					case 12:
						value = AzwUtil.GetUInt32(ext, offset + 8);
						break;
					case 16:
						value = (long)AzwUtil.GetUInt64(ext, offset + 8);
						break;
					}
					if (!IdValueMap.ContainsKey(id))
					{
						IdValueMap.Add(id, value);
					}
				}
				else if (IdMapping.IdMapHex.ContainsKey(id))
				{
					string value2 = AzwUtil.ToHexString(ext, offset + 8, size - 8);
					if (!IdHexMap.ContainsKey(id))
					{
						IdHexMap.Add(id, value2);
					}
				}
				offset = (int)((long)offset + size);
			}
		}
	}
}

/*
 * Keeps an ordered list of raw byte records. The Add methods append fixed record sequences. The
 * version methods find or create the record starting 00 02, whose 32-bit value at offset 2 also
 * backs the refresh-on-load bit 0x100.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotCacheRefresher : CollectionBase
{
	public PivotCacheRefresher()
	{
	}

	internal void AddRecord(byte[] item)
	{
		InnerList.Add(item);
	}

	public byte[] this[int index]
	{
        get { return (byte[])InnerList[index]; }
	}

	internal void AddCacheRecords(PivotCache pivotCache)
	{
		byte[] item = null;

		// cghz fills bytes 2-5 of this record and cgik fills bytes 14-21 of the next one; a 03 FF
		// record ends the sequence.
		item = new byte[8]{0x03,0x00,0x01,0x00,0x00,0x00,0x00,0x00};
		Array.Copy(BitConverter.GetBytes(pivotCache.cghz),0, item, 2, 4);
		InnerList.Add(item);

		item = new byte[24];
		item[0] = 0x03;
		item[1] = 0X02;
		item[8] = item[9] = item[10] = item[11] = 0xFF;
		item[12] = 0x02;
		Array.Copy(BitConverter.GetBytes(pivotCache.cgik),0, item, 14, 8);
		InnerList.Add(item);

		item = new byte[8]{0x03,0xFF,0x00,0x00,0x00,0x00,0x00,0x00};
		InnerList.Add(item);
	}

	internal void AddTableRecords(PivotTable pivotTable)
	{
		byte[] item = null;
		string name = pivotTable.Name;

		// The name length goes in as a 16-bit value at offsets 2 and 8, and the encoded name
		// starts at offset 10; acgy gives its encoded size.
		item = new byte[10 + StringCodec.acgy(name)];
		Array.Copy(BitConverter.GetBytes((short)(name.Length)), 0, item, 2, 2);
		Array.Copy(BitConverter.GetBytes((short)(name.Length)), 0, item, 8, 2);
		StringCodec.acgz(item, 10, name);
		InnerList.Add(item);

		// Bytes 01 41 00 00 at offset 2 read back as 0x4101 on little-endian machines, the same
		// value GetVersion returns when no such record exists.
		item = new byte[8]{0x00,0x02,0x01,0x41,0x00,0x00,0x00,0x00};
		InnerList.Add(item);

		item = new byte[8]{0x00,0xFF,0x00,0x00,0x00,0x00,0x00,0x00};
		InnerList.Add(item);
	}

	internal uint GetVersion()
	{
		foreach (byte[] item in InnerList)
		{
			if(item[0] == 0 && item[1] == 0x02)
			{
				return BitConverter.ToUInt32(item, 2);
			}
		}

		return 0x00004101;
	}

	/// <summary>
	/// Overwrites the first 00 02 record. Otherwise it inserts a new one before the last 00 FF
	/// record, or appends both a new record and a 00 FF terminator when there is none.
	/// </summary>
	internal void SetVersion(uint val)
	{
		int end = -1;
		byte[] item = null;

		for (int i = 0; i < InnerList.Count; i++)
		{
			item = (byte[]) InnerList[i];

            if(item[0] == 0)
            {
                if(item[1] == 0x02)
                {
					Array.Copy(BitConverter.GetBytes(val), 0, item,  2, 4);
					return;
                }
                else if(item[1] == 0xFF)
				{
					end = i;
				}
            }
		}

		item = new byte[8]{0x00,0x02,0x01,0x41,0x00,0x00,0x00,0x00};
		Array.Copy(BitConverter.GetBytes(val), 0, item,  2, 4);

		if (end != -1)
			InnerList.Insert(end, item);
		else
		{
			InnerList.Add(item);

			item = new byte[8]{0x00,0xFF,0x00,0x00,0x00,0x00,0x00,0x00};
			InnerList.Add(item);
		}
	}

	internal bool GetRefreshOnLoad()
	{
		// Example: the default 0x4101 has bit 0x100 set, so this is true; clearing the bit stores
		// 0x4001.
		return (GetVersion() & 0x00000100) != 0 ? true : false;
	}

	internal void SetRefreshOnLoad(bool mode)
	{
		if(mode)
			SetVersion(GetVersion() | (uint)0x00000100);
		else
			SetVersion(GetVersion() & ~(uint)0x00000100);
	}

	/// <summary>
	/// Each record is copied into a new array, so later edits to either list leave the other
	/// unchanged.
	/// </summary>
	internal void CopyRecordsFrom(PivotCacheRefresher iterator)
	{
		byte[] item;
		byte[] tmp;

		for (int i = 0; i < iterator.Count; i++)
		{
			item = iterator[i];
			tmp = new byte[item.Length];

			Array.Copy(item, tmp, item.Length);

			this.AddRecord(tmp);
		}
	}
}

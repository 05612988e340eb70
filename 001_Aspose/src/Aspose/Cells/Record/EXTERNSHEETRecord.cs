/*
 * Writes record 23 from a flat list of 16-bit values, three per entry, whose first field is the
 * entry count dataList.Count / 3. When the list is too large for one record, the rest is split
 * across continuation records with identifier 60.
 */
using System;
using System.Collections;
using Aspose.Cells.Xls;
namespace Aspose.Cells.Record
{
	internal class ExternsheetRecord : BIFFRecord
	{
		/// <summary>
		/// Items must be boxed ushort values, because WriteRecord unboxes each one with a ushort
		/// cast.
		/// </summary>
		internal ArrayList dataList;

		internal ExternsheetRecord()
		{
			this.Identifier = 23;
			this.Length = 2;
			this.dataList = new ArrayList();
		}

		internal override void WriteRecord(DataOutStream stream)
		{
			this.Length = (short)(2 + this.dataList.Count * 2);
			// Below 4107 values, everything fits in one record of 2 + 2n bytes.
			if (this.dataList.Count < 4107)
			{
				stream.WriteShort(this.Identifier);
				stream.WriteShort(this.Length);
				stream.WriteUShort((ushort)(this.dataList.Count / 3));
				for (int i = 0; i < this.dataList.Count; i++)
				{
					stream.WriteUShort((ushort)this.dataList[i]);
				}
			}
			else
			{
				stream.WriteShort(this.Identifier);
				// 8210 = 2 + 4104 × 2: the first record carries the count and 4104 values.
				stream.WriteShort(8210);
				stream.WriteUShort((ushort)(this.dataList.Count / 3));
				for (int i = 0; i < 4104; i++)
				{
					stream.WriteUShort((ushort)this.dataList[i]);
				}
				int index = 4104;
				int next;
				// Each continuation holds at most 4110 values (8220 bytes); 10000 values leave
				// 5896, sent as 4110 and then a final 1786 in a 3572-byte record.
				for (int remaining = this.dataList.Count - index; remaining > 0; remaining = next)
				{
					stream.WriteShort(60);
					if (remaining <= 4110)
					{
						stream.WriteShort((short)(remaining * 2));
						for (int j = 0; j < remaining; j++)
						{
							stream.WriteUShort((ushort)this.dataList[index + j]);
						}
						break;
					}
					stream.WriteShort(8220);
					for (int k = 0; k < 4110; k++)
					{
						stream.WriteUShort((ushort)this.dataList[index + k]);
					}
					index += 4110;
					next = this.dataList.Count - index;
				}
			}
		}
	}
}

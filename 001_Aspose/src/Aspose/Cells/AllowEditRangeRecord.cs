/*
 * Serializes a protected range into a record tagged 2152, writing the area list, password hash,
 * UTF-16 name and optional security descriptor at fixed offsets, and opening one continuation
 * record when an area straddles offset 8223. WriteProtectedRange must run before Serialize, which
 * emits the main record and then any continuation records.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Aspose.Cells
{
	internal sealed class AllowEditRangeRecord : TaggedBlock
	{
		private byte[] firstData;

		private List<DefaultSettings2> continueRecords;

		public AllowEditRangeRecord()
		{
			SetTag((short)2152);
		}

		[BoolFlag(true)]
		internal void WriteProtectedRange(ProtectedRange c)
		{
			// Length of everything after the areas: 11 fixed bytes, two bytes per name character,
			// plus the descriptor bytes.
			int num = 11 + c.Name.Length * 2;
			if (c.SecurityDescriptor != null)
			{
				num += (short)c.SecurityDescriptor.Length;
			}
			SetSize((short)Math.Min(27 + c.Areas.Count * 8 + num, 8224));
			if (GetSize() > 8224)
			{
				SetSize((short)8224);
			}
			base.Data = new byte[GetSize()];
			firstData = base.Data;
			base.Data[0] = 104;
			base.Data[1] = 8;
			base.Data[12] = 2;
			int num2 = 19;
			Array.Copy(BitConverter.GetBytes((ushort)c.Areas.Count), 0, base.Data, num2, 2);
			num2 += 8;
			for (int i = 0; i < c.Areas.Count; i++)
			{
				CellArea cellArea = (CellArea)c.Areas[i];
				Array.Copy(BitConverter.GetBytes(cellArea.StartRow), 0, base.Data, num2, 2);
				num2 += 2;
				Array.Copy(BitConverter.GetBytes(cellArea.EndRow), 0, base.Data, num2, 2);
				num2 += 2;
				// Areas start at 27 and take 8 bytes each, so after the two row fields the cursor
				// reaches 8223 for area index 1024 (27 + 8*1024 + 4). That area's start column is
				// split: its low byte fills the last slot of the main record and its high byte
				// opens the continuation.
				if (num2 == 8223)
				{
					base.Data[num2] = (byte)cellArea.StartColumn;
					firstData = base.Data;
					DefaultSettings2 continueRecord = new DefaultSettings2();
					continueRecords = new List<DefaultSettings2>();
					continueRecords.Add(continueRecord);
					int num3 = (c.Areas.Count - i - 1) * 8 + 4 + 3 + num;
					continueRecord.SetSize((short)num3);
					byte[] array2 = new byte[num3];
					continueRecord.SetData(array2);
					base.Data = array2;
					num2 = 0;
					base.Data[num2] = 18;
					base.Data[num2 + 1] = 8;
					num2 += 4;
					base.Data[num2] = (byte)(cellArea.StartColumn >> 8);
					num2++;
				}
				else
				{
					Array.Copy(BitConverter.GetBytes(cellArea.StartColumn), 0, base.Data, num2, 2);
					num2 += 2;
				}
				Array.Copy(BitConverter.GetBytes(cellArea.EndColumn), 0, base.Data, num2, 2);
				num2 += 2;
			}
			if (c.SecurityDescriptor != null)
			{
				base.Data[num2] = 1;
			}
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(c.GetPasswordHash()), 0, base.Data, num2, 2);
			num2 += 4;
			Array.Copy(BitConverter.GetBytes((ushort)c.Name.Length), 0, base.Data, num2, 2);
			base.Data[num2 + 2] = 1;
			num2 += 3;
			Array.Copy(Encoding.Unicode.GetBytes(c.Name), 0, base.Data, num2, c.Name.Length * 2);
			num2 += c.Name.Length * 2;
			if (c.SecurityDescriptor != null)
			{
				Array.Copy(c.SecurityDescriptor, 0, base.Data, num2, c.SecurityDescriptor.Length);
			}
			// Points Data back at the main buffer so base.Serialize writes it rather than the
			// continuation.
			base.Data = firstData;
		}

		internal override void Serialize(BinaryStreamWriter c)
		{
			base.Serialize(c);
			if (continueRecords != null)
			{
				foreach (DefaultSettings2 item in continueRecords)
				{
					item.Serialize(c);
				}
			}
		}
	}
}

/*
 * Builds the payload of a record tagged 2167 in one of three shapes: a 54-byte header with
 * optional style blocks, name and comment strings, or a style name. Each shape starts with bytes
 * 119, 8, which read little-endian give 2167, and stores a table or range id at offset 14.
 * ComputeSize sums the block sizes and also builds the records that LoadFromTable writes
 * afterwards, so it must run first.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
	internal sealed class TableInfoRecord : TaggedBlock
	{
		internal TableInfoRecord()
		{
			this.SetTag(2167);
		}

		/// <summary>
		/// Styles 3-5 are built with the flag true and styles 0-2 with false, both for
		/// CellStyleRecord and for cidk.
		/// </summary>
		private int ComputeSize()
		{
			int num = 54;
			if (this.style0 != null)
			{
				this.record0 = new CellStyleRecord(this.style0, false);
				this.extension0 = this.table.cidk(this.style0, false);
				this.size0 = TableRecordWriter.wuf(this.record0, this.extension0);
				num += this.size0;
			}
			if (this.style1 != null)
			{
				this.record1 = new CellStyleRecord(this.style1, false);
				this.extension1 = this.table.cidk(this.style1, false);
				this.size1 = TableRecordWriter.wuf(this.record1, this.extension1);
				num += this.size1;
			}
			if (this.style2 != null)
			{
				this.record2 = new CellStyleRecord(this.style2, false);
				this.extension2 = this.table.cidk(this.style2, false);
				this.size2 = TableRecordWriter.wuf(this.record2, this.extension2);
				num += this.size2;
			}
			if (this.style3 != null)
			{
				this.record3 = new CellStyleRecord(this.style3, true);
				this.extension3 = this.table.cidk(this.style3, true);
				this.size3 = TableRecordWriter.wuf(this.record3, this.extension3);
				num += this.size3;
			}
			if (this.style4 != null)
			{
				this.record4 = new CellStyleRecord(this.style4, true);
				this.extension4 = this.table.cidk(this.style4, true);
				this.size4 = TableRecordWriter.wuf(this.record4, this.extension4);
				num += this.size4;
			}
			if (this.style5 != null)
			{
				this.record5 = new CellStyleRecord(this.style5, true);
				this.extension5 = this.table.cidk(this.style5, true);
				this.size5 = TableRecordWriter.wuf(this.record5, this.extension5);
				num += this.size5;
			}
			return num;
		}

		internal void WriteRecordHeader(RangeReference range)
		{
			this.SetSize(54);
			this.Data = new byte[(int)this.GetSize()];
			this.Data[0] = 119;
			this.Data[1] = 8;
			Array.Copy(BitConverter.GetBytes(range.Position()), 0, this.Data, 14, 4);
			// Offsets 22, 30 and 38 get all bits set; the size slots stay zero in this header.
			Array.Copy(BitConverter.GetBytes(4294967295u), 0, this.Data, 22, 4);
			Array.Copy(BitConverter.GetBytes(4294967295u), 0, this.Data, 30, 4);
			Array.Copy(BitConverter.GetBytes(4294967295u), 0, this.Data, 38, 4);
		}

		internal void LoadFromTable(Aspose.Cells.Tables.ListObject table)
		{
			this.table = table;
			this.style0 = table.ciey();
			this.style1 = table.ciez();
			this.style2 = table.cifc();
			this.style3 = table.cifa();
			this.style4 = table.cifb();
			this.style5 = table.cifd();
			this.SetSize((short)this.ComputeSize());
			this.Data = new byte[(int)this.GetSize()];
			this.Data[0] = 119;
			this.Data[1] = 8;
			Array.Copy(BitConverter.GetBytes(table.cidk()), 0, this.Data, 14, 4);
			Array.Copy(BitConverter.GetBytes(4294967295u), 0, this.Data, 22, 4);
			Array.Copy(BitConverter.GetBytes(4294967295u), 0, this.Data, 30, 4);
			Array.Copy(BitConverter.GetBytes(4294967295u), 0, this.Data, 38, 4);
			// Size slots are 18, 26 and 34 for styles 0-2, between the all-ones words, then 42, 46
			// and 50 for styles 3-5; an absent style leaves 0.
			if (this.style0 != null)
			{
				Array.Copy(BitConverter.GetBytes(this.size0), 0, this.Data, 18, 4);
			}
			if (this.style1 != null)
			{
				Array.Copy(BitConverter.GetBytes(this.size1), 0, this.Data, 26, 4);
			}
			if (this.style2 != null)
			{
				Array.Copy(BitConverter.GetBytes(this.size2), 0, this.Data, 34, 4);
			}
			if (this.style3 != null)
			{
				Array.Copy(BitConverter.GetBytes(this.size3), 0, this.Data, 42, 4);
			}
			if (this.style4 != null)
			{
				Array.Copy(BitConverter.GetBytes(this.size4), 0, this.Data, 46, 4);
			}
			if (this.style5 != null)
			{
				Array.Copy(BitConverter.GetBytes(this.size5), 0, this.Data, 50, 4);
			}
			// Bodies follow the header in style order with no gaps, each write returning the next
			// offset. Example: style0 of 30 bytes and style3 of 40 go at 54 and 84, for a size of
			// 124.
			int num = 54;
			if (this.style0 != null)
			{
				num = TableRecordWriter.wuf(this.record0, this.extension0, this.Data, num);
			}
			if (this.style1 != null)
			{
				num = TableRecordWriter.wuf(this.record1, this.extension1, this.Data, num);
			}
			if (this.style2 != null)
			{
				num = TableRecordWriter.wuf(this.record2, this.extension2, this.Data, num);
			}
			if (this.style3 != null)
			{
				num = TableRecordWriter.wuf(this.record3, this.extension3, this.Data, num);
			}
			if (this.style4 != null)
			{
				num = TableRecordWriter.wuf(this.record4, this.extension4, this.Data, num);
			}
			if (this.style5 != null)
			{
				num = TableRecordWriter.wuf(this.record5, this.extension5, this.Data, num);
			}
		}

		/// <summary>
		/// Writes 2 at offset 12 and cidk at 14, then the name and the comment, each as a 2-byte
		/// character count, a flag byte and the encoded bytes. The flag is 0 when the encoded
		/// length equals the character count and 1 otherwise. An empty string still takes 3 zero
		/// bytes, so the base size is 24 = 18 + 3 + 3.
		/// </summary>
		internal void WriteNameAndComment(Aspose.Cells.Tables.ListObject table)
		{
			string s = table.cier();
			string comment = table.Comment;
			this.SetSize(24);
			byte[] array = null;
			if (!string.IsNullOrEmpty(s))
			{
				array = StringCodec.acha(s);
				this.SetSize((short)((ushort)this.GetSize() + (ushort)array.Length));
			}
			byte[] array2 = null;
			if (!string.IsNullOrEmpty(comment))
			{
				array2 = StringCodec.acha(comment);
				this.SetSize((short)((ushort)this.GetSize() + (ushort)array2.Length));
			}
			this.Data = new byte[(int)this.GetSize()];
			this.Data[0] = 119;
			this.Data[1] = 8;
			int num = 12;
			this.Data[12] = 2;
			Array.Copy(BitConverter.GetBytes(table.cidk()), 0, this.Data, num + 2, 4);
			num += 6;
			if (!string.IsNullOrEmpty(s))
			{
				Array.Copy(BitConverter.GetBytes((ushort)s.Length), 0, this.Data, num, 2);
				if (s.Length == array.Length)
				{
					this.Data[num + 2] = 0;
				}
				else
				{
					this.Data[num + 2] = 1;
				}
				Array.Copy(array, 0, this.Data, num + 3, array.Length);
				num += 3 + array.Length;
			}
			else
			{
				num += 3;
			}
			if (!string.IsNullOrEmpty(comment))
			{
				Array.Copy(BitConverter.GetBytes((ushort)comment.Length), 0, this.Data, num, 2);
				if (comment.Length == array2.Length)
				{
					this.Data[num + 2] = 0;
				}
				else
				{
					this.Data[num + 2] = 1;
				}
				Array.Copy(array2, 0, this.Data, num + 3, array2.Length);
				num += 3 + array2.Length;
				return;
			}
			num += 3;
		}

		/// <summary>
		/// Writes 1 at offset 12, cidk at 14, cies at 18, the character count at 20, the flag at 22
		/// and the name from 23, so the size is 23 plus the encoded length. An empty name gets a
		/// fixed default.
		/// </summary>
		internal void WriteTableStyle(Aspose.Cells.Tables.ListObject table)
		{
			string text = table.TableStyleName;
			if (text == null || text.Length == 0)
			{
				text = StringTable.xjd(-301179852);
			}
			byte[] array = StringCodec.acha(text);
			this.SetSize((short)(5 + array.Length + 18));
			this.Data = new byte[(int)this.GetSize()];
			this.Data[0] = 119;
			this.Data[1] = 8;
			int num = 12;
			this.Data[12] = 1;
			Array.Copy(BitConverter.GetBytes(table.cidk()), 0, this.Data, num + 2, 4);
			num += 6;
			this.Data[num] = table.cies();
			num += 2;
			Array.Copy(BitConverter.GetBytes((ushort)text.Length), 0, this.Data, num, 2);
			num += 2;
			if (text.Length == array.Length)
			{
				this.Data[num++] = 0;
			}
			else
			{
				this.Data[num++] = 1;
			}
			Array.Copy(array, 0, this.Data, num, array.Length);
		}

		internal void Finish(Aspose.Cells.Tables.ListObject table)
		{
		}

		/// <summary>
		/// Fields with the same number describe one block: styleN, recordN, extensionN and sizeN,
		/// filled by ComputeSize.
		/// </summary>
		private Style style0;

		private Style style1;

		private Style style2;

		private Style style3;

		private Style style4;

		private Style style5;

		private CellExtensionData extension0;

		private CellExtensionData extension2;

		private CellExtensionData extension1;

		private CellExtensionData extension4;

		private CellExtensionData extension5;

		private CellExtensionData extension3;

		private CellStyleRecord record0;

		private CellStyleRecord record1;

		private CellStyleRecord record2;

		private CellStyleRecord record3;

		private CellStyleRecord record4;

		private CellStyleRecord record5;

		private int size0;

		private int size1;

		private int size2;

		private int size3;

		private int size4;

		private int size5;

		private Aspose.Cells.Tables.ListObject table;
	}
}

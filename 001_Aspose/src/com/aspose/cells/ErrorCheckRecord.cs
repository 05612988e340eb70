/*
 * Serialises an ErrorCheckOption as a binary record with tag 2152, spilling into continuation
 * records when the data passes 8224 bytes. WriteErrorCheckRecord fills a fixed header, the list of
 * ranges and the option's flags. WriteShort switches to a fresh continuation buffer when a value
 * would cross the limit. Serialize writes the main record, then each continuation in the order it
 * was created.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;

namespace com.aspose.cells
{
	internal sealed class ErrorCheckRecord : TaggedBlock
	{
		private byte[] buffer;

		/// <summary>
		/// Write position within whichever buffer base.Data currently holds; it resets to 0 for
		/// each continuation.
		/// </summary>
		private int offset;

		/// <summary>
		/// Bytes still to be placed in later continuation records.
		/// </summary>
		private int remaining;

		private List<DefaultSettings2> continuations;

		internal ErrorCheckRecord()
		{
			base.SetTag(2152);
		}

		internal void WriteErrorCheckRecord(ErrorCheckOption option)
		{
			int count = option.Ranges.Count;
			// Needs 27 header bytes, 8 per range and 4 from the flags onward; 2 ranges need 47
			// bytes, all in one record.
			this.remaining = count * 8 + 31;
			this.SetSize((short)Math.Min(this.remaining, 8224));
			if (this.GetSize() > 8224)
			{
				this.SetSize(8224);
			}
			this.remaining -= this.GetSize();
			base.Data = new byte[this.GetSize()];
			this.buffer = base.Data;
			// Bytes 104 and 8 are 2152 in little-endian order, so the data starts with the
			// record's own tag.
			this.buffer[this.offset] = 104;
			this.buffer[this.offset + 1] = 8;
			this.offset += 12;
			this.buffer[this.offset] = 3;
			this.offset += 7;
			Array.Copy(BitConverter.GetBytes(count), 0, this.buffer, this.offset, 2);
			this.offset += 2;
			this.buffer[this.offset] = 4;
			this.offset += 6;
			for (int i = 0; i < count; i++)
			{
				CellArea item = (CellArea)option.Ranges[i];
				this.WriteShort(item.StartRow);
				this.WriteShort(item.EndRow);
				this.WriteShort(item.StartColumn);
				this.WriteShort(item.EndColumn);
			}
			Array.Copy(BitConverter.GetBytes(option.ErrorCheckFlags), 0, base.Data, this.offset, 2);
			this.offset += 4;
			base.Data = this.buffer;
		}

		private void WriteShort(int value)
		{
			if (this.offset + 2 > 8224)
			{
				// At offset 8223 only one byte fits, so the low byte ends the current buffer and
				// the high byte starts the next one.
				bool split = this.offset == 8223;
				if (split)
				{
					base.Data[this.offset] = (byte)value;
				}
				DefaultSettings2 continuation = new DefaultSettings2();
				if (this.continuations == null)
				{
					this.continuations = new List<DefaultSettings2>();
				}
				this.continuations.Add(continuation);
				this.remaining += 4;
				int size = this.remaining;
				if (size > 8224)
				{
					size = 8224;
				}
				continuation.SetSize((short)size);
				this.remaining -= size;
				byte[] data = new byte[size];
				continuation.SetData(data);
				base.Data = data;
				this.offset = 0;
				// Continuation header: 18 and 8 in little-endian order, then two more bytes. These
				// four header bytes are why remaining grew by 4.
				base.Data[this.offset] = 18;
				base.Data[this.offset + 1] = 8;
				this.offset += 4;
				if (split)
				{
					base.Data[this.offset] = (byte)(value >> 8);
					this.offset++;
					return;
				}
			}
			else
			{
				base.Data[this.offset] = (byte)value;
				base.Data[this.offset + 1] = (byte)(value >> 8);
				this.offset += 2;
				return;
			}
		}

		/// <summary>
		/// The main record is written first, then the continuations in the order WriteShort created
		/// them.
		/// </summary>
		internal override void Serialize(BinaryStreamWriter writer)
		{
			base.Serialize(writer);
			if (this.continuations != null)
			{
				foreach (DefaultSettings2 continuation in this.continuations)
				{
					continuation.Serialize(writer);
				}
			}
		}
	}
}

/*
 * Record 22 with a two-byte body holding one count; SetCount writes it, and until then it stays
 * zero.
 */
using System;
namespace Aspose.Cells.Record
{
	internal class ExternCountRecord : BIFFRecord
	{
		internal ExternCountRecord()
		{
			this.Identifier = 22;
			this.Length = 2;
			this.data = new byte[2];
		}

		internal void SetCount(ushort count)
		{
			Array.Copy(BitConverter.GetBytes(count), 0, this.data, 0, 2);
		}
	}
}

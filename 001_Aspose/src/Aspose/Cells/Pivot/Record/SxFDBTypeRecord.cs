/*
 * Writes a 2-byte BIFF record (identifier 0x1BB) whose body is the given type value in
 * BitConverter byte order.
 */
using Aspose.Cells.Record;
using System;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
		/// Summary description for SxFDBTypeRecord.
		/// </summary>
	internal class SxFDBTypeRecord :BIFFRecord
	{
		internal SxFDBTypeRecord(ushort type)
		{
			this.Identifier = 0x1BB;
			this.Length= 2;
			data = new byte[Length];
			Array.Copy(BitConverter.GetBytes(type),0 , data ,0 , 2);
		}

	}
}

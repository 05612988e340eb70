/*
 * Writes an 8-byte BIFF record (identifier 0x00F6) with the name's option, field, function and
 * pair count.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxNameRecord.
	/// </summary>
	internal class SxNameRecord : BIFFRecord
	{
		internal SxNameRecord(SxName name)
		{
			this.Identifier = 0x00F6;
			this.Length = 8;
			data = new byte[Length];

			Array.Copy(BitConverter.GetBytes(name.Option), 0 , data , 0 , 2);
			Array.Copy(BitConverter.GetBytes(name.Field) , 0 , data , 2 , 2);
			Array.Copy(BitConverter.GetBytes(name.Function) , 0 , data , 4 , 2);

			// When GetInternalPairs returns null, the pair count in bytes 6 and 7 stays 0.
			if(name.GetInternalPairs() != null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)name.Pairs.Count) , 0 , data , 6 , 2);
			}
		}
	}
}

/*
 * Writes an 8-byte BIFF record (identifier 0x00F8) holding the pair's field at offset 0, its item
 * index at 2 and its option at 6, with bytes 4 and 5 left zero.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxNamePairRecord.
	/// </summary>
	internal class SxNamePairRecord : BIFFRecord
	{
		internal SxNamePairRecord(SxNamePair pair)
		{
			Identifier = 0x00F8;
			Length = 8;
			data = new byte[Length];

			Array.Copy(BitConverter.GetBytes(pair.Field) ,0 , data ,0 , 2);
			Array.Copy(BitConverter.GetBytes(pair.ItemIndex) ,0 , data , 2 , 2);
			Array.Copy(BitConverter.GetBytes(pair.Option) ,0 , data , 6 , 2);
		}
	}
}

/*
 * Builds a formula BIFF record (identifier 0x00F9) for either a calculated item or a calculated
 * cache field. Both layouts are identical: the formula's byte length at offset 0, the count of its
 * names at offset 2, then the formula bytes from offset 4. A null formula produces a 4-byte record
 * with a zero length field, and null names leave the count at 0.
 */
using System;
using Aspose.Cells.Record;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxFMLARecord.
	/// </summary>
	internal class SxFMLARecord : BIFFRecord
	{
		internal SxFMLARecord(PivotCalculatedItem item)
		{
			Identifier = 0x00F9;
			
			if(item.BinaryFormula != null)
			{
				// For example, a 20-byte formula gives a 24-byte record.
				this.Length = (short)(item.BinaryFormula.Length + 4); 
			}
			else
			{
				this.Length = 4; 
			}
			
			this.data = new Byte[Length];

			if(item.BinaryFormula != null)
			{
				System.Array.Copy(BitConverter.GetBytes((ushort)item.BinaryFormula.Length) ,0 , data ,0 , 2);
			}
			
			if(item.SxNames != null)
			{
				System.Array.Copy(BitConverter.GetBytes((ushort)item.SxNames.Count) ,0 , data ,2 , 2);
			}

			if(item.BinaryFormula != null)
			{
				System.Array.Copy(item.BinaryFormula ,0 , data ,4 , item.BinaryFormula.Length);
			}
		}

		/// <summary>
		/// Same layout as the item constructor, but it reads the cache field's _binaryFormula and
		/// _sxNames.
		/// </summary>
		internal SxFMLARecord(PivotCacheField sxFDB)
		{
			Identifier = 0x00F9;
			
			if(sxFDB._binaryFormula != null)
			{
				this.Length = (short)(sxFDB._binaryFormula.Length + 4); 
			}
			else
			{
				this.Length = 4; 
			}
			
			this.data = new Byte[Length];

			if(sxFDB._binaryFormula != null)
			{
				System.Array.Copy(BitConverter.GetBytes((ushort)sxFDB._binaryFormula.Length) ,0 , data ,0 , 2);
			}
			
			if(sxFDB._sxNames != null)
			{
				System.Array.Copy(BitConverter.GetBytes((ushort)sxFDB._sxNames.Count) ,0 , data ,2 , 2);
			}

			if(sxFDB._binaryFormula != null)
			{
				System.Array.Copy(sxFDB._binaryFormula ,0 , data ,4 , sxFDB._binaryFormula.Length);
			}
		}
	}
}

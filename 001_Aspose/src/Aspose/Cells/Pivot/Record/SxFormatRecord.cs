/*
 * Holds a 4-byte format BIFF record (identifier 0x00FB) with the format's action type in byte 0
 * and a size set later in bytes 2 and 3.
 */
using Aspose.Cells.Record;
using System;

namespace Aspose.Cells.Pivot.Record
{
	/// <summary>
	/// Summary description for SxFormatRecord.
	/// </summary>
	internal class SxFormatRecord : BIFFRecord
	{
	    PivotTableFormat sxFormat=null;
		
		internal SxFormatRecord(PivotTableFormat sxFormat)
		{
            this.sxFormat=sxFormat;
			Identifier = 0x00FB;
			
			Init();

		}

        /// <summary>
        /// Allocates a new zeroed buffer, so a size set earlier with SetDxfSize is lost if Init
        /// runs again.
        /// </summary>
        internal void Init()
        {
            int length = 4;
            Length=(short)length;
            data = new byte[Length];
            // The action type is truncated to one byte, and byte 1 stays zero.
            data[0] = (byte) this.sxFormat._ActionType;
        }

        /// <summary>
        /// Writes the size into bytes 2 and 3 of the current buffer; call it after Init.
        /// </summary>
        internal void SetDxfSize(short size)
        {
            Array.Copy(BitConverter.GetBytes((short)size), 0, data, 2, 2);
        }
	}
}

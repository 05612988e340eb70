/*
 * Builds a cell record holding a literal string: row, column and format index in the first six
 * bytes, then a character count, a flag byte and the text encoded by BiffStringHelper.
 */
using System;
using System.Text;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
	internal class LabelRecord : BIFFRecord
	{
		internal LabelRecord()
		{
			Identifier = XlsRecordConstants.TYPE_LABEL;
		}


		internal void SetValue(ushort row, ushort column, ushort xfIndex, string stringValue)
		{
			byte[] stringData = null;
			// An empty string gives a 9-byte record whose count and flag stay zero.
			if (stringValue == "")
			{
				Length = 9;
				data = new byte[Length];
			}
			else
			{
				stringData = BiffStringHelper.GetStringData(stringValue);
				Length = (short)(9 + stringData.Length);
				data = new byte[Length];
			}

			Array.Copy(BitConverter.GetBytes(row), 0, data, 0, 2);

			Array.Copy(BitConverter.GetBytes(column), 0, data, 2, 2);

			Array.Copy(BitConverter.GetBytes(xfIndex), 0, data, 4, 2);

			if (stringValue != "")
			{
				Array.Copy(BitConverter.GetBytes((ushort)stringValue.Length), 0, data, 6, 2);

				// The flag becomes 1 whenever the helper returns a different number of bytes than
				// characters. For example, if it returns 3 bytes for abc, the flag stays 0 and the
				// record is 12 bytes.
				if (stringValue.Length != stringData.Length)
				{
					data[8] = 0x01;
				}

				Array.Copy(stringData, 0, data, 9, stringData.Length);
			}
		}

		/// <summary>
		/// Relies on data having been allocated by SetValue.
		/// </summary>
		internal void SetColIndex(ushort column)
		{
			Array.Copy(BitConverter.GetBytes(column), 0, data, 2, 2);
		}
    
	}
}

/*
 * Builds a record holding one custom property: a 7-byte prefix, then the name as one ASCII byte
 * per character, then the value as UTF-16. WriteRecord writes it whole when it fits in 0x2020
 * bytes. Otherwise it splits the data into a first record and continuation records of at most
 * 0x2020 bytes each.
 */
using System;
using System.Text;
using Aspose.Cells.Xls;
using Aspose.Cells.Properties;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Record
{
	class BigNameRecord : BIFFRecord
	{
		private int totalLength=0; 

		/// <param name="property">The property.</param>
		internal BigNameRecord(CustomProperty property)
		{
			this.Identifier = 0x418;

			string name=property.Name;
			string str=property.Value;

			// Example: name "Tag" and value "ab" give 7 + 3 + 4 = 14 bytes, with the value byte
			// count 4 at offset 2 and the name length in the single byte at offset 6.
			totalLength = 7 + name.Length + str.Length * 2;

			data = new byte[totalLength];
			data[1] = 0x10;
			//offset=2,lenth=4
			Array.Copy(BitConverter.GetBytes(str.Length * 2), 0, data, 2, 4);
			//offset=6
			data[6] = (byte)name.Length;
			//offset=7,lenth=strLen
			Array.Copy(Encoding.ASCII.GetBytes(name), 0, data, 7, name.Length);
			//offset=7+Name.Length,lenth=data.length-(7+Name.Length)
			Array.Copy(Encoding.Unicode.GetBytes(str), 0, data, name.Length + 7, str.Length * 2);
		}
		internal void WriteRecord(DataOutStream outStream)
		{
			byte[] buffer=new byte[4];
 
			// Up to 8224 bytes the whole record is written at once.
			if (totalLength <= 0x2020)
			{
				// Length is assigned only here, so it stays unset until the record is written.
				this.Length = (short)totalLength;
				base.WriteRecord(outStream);
			}
			else
			{
				//write BIFF record header
				Array.Copy(BitConverter.GetBytes(this.Identifier), 0, buffer, 0, 2);
				Array.Copy(BitConverter.GetBytes((short)0x2020), 0, buffer, 2, 2);
				outStream.WriteData(buffer);
				outStream.WriteData(data, 0, 8224);
				int questLen=8224;

				while (true)
				{
					// l is what remains; a remainder of 0x2020 bytes or less goes out in one last
					// continuation record.
					int l = data.Length - questLen;
					if (l > 0x2020)
					{
						//write Continue record header
						Array.Copy(BitConverter.GetBytes((short)0x43c), 0, buffer, 0, 2);
						Array.Copy(BitConverter.GetBytes((short)0x2020), 0, buffer, 2, 2);
						outStream.WriteData(buffer);
						outStream.WriteData(data, questLen, 8224);
						questLen += 8224;
					}
					else
					{
						//write Continue record header
						Array.Copy(BitConverter.GetBytes((short)0x43c), 0, buffer, 0, 2);
						Array.Copy(BitConverter.GetBytes((short)l), 0, buffer, 2, 2);
						outStream.WriteData(buffer);
						outStream.WriteData(data, questLen, l);
						break;
					}				
				}
			}
		}
		internal static int OpenCounter;
	}
}

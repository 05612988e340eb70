/*
 * Reads the workbook's shared string table from an ordered list of record data chunks and adds
 * each decoded string to the worksheets' string pool. ReadStringData takes the string count from
 * the first chunk's header and calls ReadRefString repeatedly. ReadRefString decodes one string at
 * the cursor held in temp, dataPos and recordPos, and moves to the next chunk whenever text,
 * formatting runs or phonetic data cross a chunk boundary. The cursor starts just after the eight
 * header bytes of the first chunk. A string is returned as plain, rich-text or phonetic according
 * to the extra data it carries.
 */
using System;
using System.Collections;
using System.Text; 
using Aspose.Cells.Xls.Records;

namespace Aspose.Cells.Xls
{
	/// <summary>
	/// SSTReader.
	/// </summary>
	class SSTReader
	{
		ArrayList stringDataList;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        WorksheetCollection sheets;

		#region fields
		/// <summary>
		/// Cursor state shared by all reads: temp is the current chunk, dataPos its index in the
		/// chunk list, and recordPos the read offset inside it.
		/// </summary>
		internal byte[] temp = null;
		internal int dataPos = 0;
		internal int recordPos = 8;
		#endregion

		#region constructors
		internal SSTReader(ArrayList stringDataList, WorksheetCollection sheets)
		{
			this.stringDataList = stringDataList;
			this.sheets = sheets; 
		}
		#endregion 

		#region methods
		#region methods--ReadData
		/// <summary>
		/// Parse inner data , Read BIFF8 string table . 
		/// </summary>
		internal void ReadStringData()
		{
			try
			{
			temp = (byte[])stringDataList[0];			
			// The second header dword gives the number of strings to read; a null result ends the
			// loop early, so truncated data yields fewer strings.
			int totalSize = GlobalTools.GetDWord(temp, 4);
            Aspose.Cells.CellsSs.IStringPool table = sheets.StringTable;
			for (int i = 0; i<totalSize;i++)
			{ 
			   RefString tempString = ReadRefString();
			   if (tempString == null) break;
			   tempString.Index = i;
			   table.AddReadRefString(tempString);
			}
			}
			catch
			{
				// Any exception during decoding, including index errors from truncated data, is
				// replaced by this corrupted-file exception.
				throw new CellsException(ExceptionType.IO, "Corrupted file.");
			}
		}

		/// <summary>
		/// Repositions the cursor to the given chunk index, data and offset and decodes one string
		/// there; continuation still reads the following chunks from the list.
		/// </summary>
		internal RefString ReadRefString(int dataPos, byte[] recordData,int offset)
		{
			this.dataPos = dataPos;
			this.temp = recordData;
			this.recordPos = offset;
			return ReadRefString();
		}
		/// <summary>
		/// Read a string.
		/// </summary>
		/// <returns></returns>
		internal RefString ReadRefString()
		{
			byte[] phoneticBuffer = null;			
			byte[] runsBuffer = null;

			#region read head
			// When the previous string ended exactly at the chunk end, the header is read from
			// offset 0 of the next chunk, and null is returned when no chunk remains.
			if (recordPos >= temp.Length)
			{
				dataPos += 1;
				recordPos = 0;				
				if (dataPos >= stringDataList.Count)
					return null;			 
				temp = (byte[])stringDataList[dataPos];				
			}
			int strLen =GlobalTools.GetWord(temp,recordPos);
			// Option bits: 0x01 set means two-byte characters, 0x08 means a run count follows at
			// four bytes per run, and 0x04 means a four-byte phonetic size follows.
			int flag = temp[recordPos+2] & 0x0D;
			recordPos+=3;
			bool isCompressed = ((flag & 0x01)==0); 

			int runsBufferSize = 0;
			int phoneticSize = 0;			
			if ((flag & 0x08)!=0)
			{
				runsBufferSize = GlobalTools.GetWord(temp,recordPos) * 4;
				recordPos+=2;
			}			
			if ((flag & 0x04)!=0)
			{
				phoneticSize = GlobalTools.GetDWord(temp,recordPos);
				recordPos+=4;
				if (phoneticSize < 0)
					return null;
			}
			#endregion
			// Empty strings still skip their runs and phonetic bytes, advancing within the current
			// chunk only.
			if (strLen == 0)
			{
				RefString tempString = new RefString("");
				recordPos += phoneticSize + runsBufferSize;
				return tempString;
			}
			
			#region read string Byte[]
			// The buffer is UTF-16LE: compressed characters fill only the even bytes and the odd
			// bytes stay zero, so "AB" stored as 41 42 becomes 41 00 42 00.
			byte[] bStr = new byte[strLen * 2];			
			int dstOffset=0;
			while(strLen>0)
			{
				int sizeCanRead= temp.Length - recordPos;					
				if (isCompressed)
				{
					if (sizeCanRead >= strLen)
					{
						for (int i=0;i<strLen;i++) 
							bStr[dstOffset+2*i] = temp[i+recordPos];						
						recordPos+=strLen;
						strLen = 0;
					}
					else 
					{
						for (int i=0;i<sizeCanRead;i++) 
							bStr[dstOffset+2*i] = temp[i+recordPos];
						// Text split across chunks: each following chunk begins with its own
						// compression flag byte, so reading resumes at offset 1 and may switch
						// between one- and two-byte characters mid-string.
						strLen -= sizeCanRead;
						dstOffset +=sizeCanRead*2;
						dataPos += 1;
                        if (dataPos >= stringDataList.Count)
                            return null;

						temp = (byte[])stringDataList[dataPos];
						isCompressed = ((temp[0] & 0x01)==0); 
						
						recordPos = 1;
					}
				}
				else //unCompressed(String)
				{
					int sizeofNode=strLen+strLen;
					if (sizeCanRead >= sizeofNode)
					{
						System.Array.Copy(
							temp,
							recordPos,
							bStr,
							dstOffset,
							sizeofNode);
												
						recordPos+=sizeofNode;
						strLen = 0;				
					}
					else 
					{						
						System.Array.Copy(
							temp,
							recordPos,
							bStr,
							dstOffset,
							sizeCanRead);
				
						strLen -= sizeCanRead/2;
						dstOffset +=sizeCanRead;
                        
						dataPos += 1;
						if (dataPos >= stringDataList.Count)
							return null;
						temp = (byte[])stringDataList[dataPos];
						isCompressed = ((temp[0] & 0x01)==0); 
						recordPos = 1;
					}
				}
			}			
			#endregion

			
		
			
			#region return string(str,phonetic,runs)
			string theString ;
            // A single character whose high byte is 0xDB is kept as its raw code unit instead of
            // going through the UTF-16 decoder.
            if (bStr.Length == 2 && bStr[1] == 0xdb)
            {
                theString = ((char)GlobalTools.GetWord(bStr, 0)) + "";
            }
            else
            {
                theString = Encoding.Unicode.GetString(bStr);                
            }
            RefString retString;
			if (runsBufferSize == 0 && phoneticSize == 0)
			{ 
				retString = new RefString(theString);
			}
			else 
			{
				runsBuffer = null;
				phoneticBuffer = null;
                #region read runs
                // Runs and phonetic data carry no flag byte when they continue into the next
                // chunk, so reading resumes at offset 0 there.
                if (runsBufferSize > 0)
				{
					runsBuffer = new byte[runsBufferSize];
					int runsDstOffset = 0; 
					while (runsBufferSize > 0)
					{
						int runsCanRead = temp.Length - recordPos;						
						if (runsCanRead >= runsBufferSize)
						{							
							System.Array.Copy(
								temp,
								recordPos,
								runsBuffer,
								runsDstOffset,
								runsBufferSize);
												
							recordPos += runsBufferSize;
							runsBufferSize = 0;
						}
						else 
						{							
							System.Array.Copy(
								temp,
								recordPos,
								runsBuffer,
								runsDstOffset,
								runsCanRead);							
							runsBufferSize -= runsCanRead;
							runsDstOffset +=runsCanRead;							
							dataPos += 1;
                            if (dataPos >= stringDataList.Count)
                                return null;

							temp = (byte[])stringDataList[dataPos];							
							recordPos = 0;
						}
					}
				}
                #endregion
                #region read phonetic				
				if (phoneticSize >0)
				{ 
					// Rejects a declared phonetic size larger than all bytes left in this and the
					// remaining chunks before its buffer is allocated.
					if (phoneticSize > temp.Length - recordPos && phoneticSize > AvailableBytes())
						return null;
					phoneticBuffer = new byte[phoneticSize];
					int pDstOffset = 0;		
			
					while (phoneticSize>0)
					{
						int pSizeCanRead = temp.Length - recordPos;						
						if (pSizeCanRead >= phoneticSize)
						{							
							System.Array.Copy(
								temp,
								recordPos,
								phoneticBuffer,
								pDstOffset,
								phoneticSize);
												
							recordPos+=phoneticSize;
							phoneticSize = 0;				
						}
						else 
						{							
							System.Array.Copy(
								temp,
								recordPos,
								phoneticBuffer,
								pDstOffset,
								pSizeCanRead);							
							phoneticSize -= pSizeCanRead;
							pDstOffset +=pSizeCanRead;							
							dataPos += 1;
							if (dataPos >= stringDataList.Count)
								return null;
							temp = (byte[])stringDataList[dataPos];							
							recordPos = 0;
						}
					}
				}
                #endregion
                // Phonetic data makes a PhoneticString, which also holds any runs; runs alone make
                // a RichText; otherwise a plain RefString is returned.
                if (phoneticBuffer!=null)
					retString = new PhoneticString(theString,runsBuffer,phoneticBuffer);
				else if (runsBuffer!=null)					
					retString = new RichText(theString,runsBuffer,0);
				else retString = new RefString(theString);				
			}
			return retString;			
			#endregion
		}

		/// <summary>
		/// Counts the bytes left in the current chunk plus every later chunk, summing in a long and
		/// capping at int.MaxValue so the total cannot overflow.
		/// </summary>
		private int AvailableBytes()
		{
			long total = temp.Length - recordPos;
			for (int k = dataPos + 1; k < stringDataList.Count; k++)
				total += ((byte[])stringDataList[k]).Length;
			return total > int.MaxValue ? int.MaxValue : (int)total;
		}
		#endregion
 
		#endregion

	}

	

	
}

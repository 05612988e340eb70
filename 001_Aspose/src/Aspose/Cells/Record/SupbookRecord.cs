/*
 * Builds the body of a supporting-workbook record in one of several layouts and writes it with its
 * header in WriteRecord. The layout is chosen from the link type by SetSupbookData, or a Set
 * method is called directly. Each Set method replaces data and Length together, and WriteRecord
 * reads data, so one of them must run first. Only SetExternal can spill sheet names into continue
 * records; it keeps them in m_ContinueList so WriteRecord emits them right after the main record.
 */
using Aspose.Cells.Xls;
using Aspose.Cells.Internal.Core;
using System;
using System.Text;
using System.Collections;
using Aspose.Cells.Utility;
using Aspose.Cells.Crypto;
using Aspose.Cells.Errors;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.Services;
using Aspose;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Remoting;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// Summary description for SupbookRecord.
    /// </summary>
    internal class SupbookRecord : BIFFRecord
    {
        // reserve has multiple continues
        ArrayList m_ContinueList = null;

        /// <summary>
        /// Sets only the identifier; Length and data stay unset until a Set method runs.
        /// </summary>
        internal SupbookRecord()
        {
            base.Identifier = 0x1AE;
        }

        #region SetData
        /// <summary>
        /// sheetNumber is used only by the Internal case. A Same link becomes a link whose name is
        /// the single character 0x00. An External link without sheet names goes through SetLink, so
        /// its sheet count stays zero. A type not listed here leaves data untouched.
        /// </summary>
        internal void SetSupbookData(SupbookData supbook, int sheetNumber)
        {
            switch (supbook.Type)
            {
                case SupbookType.AddIn:
                    SetAddIn();
                    break;
                case SupbookType.Internal:
                    SetInternal((ushort)sheetNumber);
                    break;
                case SupbookType.DDELink:
                case SupbookType.OLELink:
                    SetLink(supbook.EncodedURL);
                    break;
                case SupbookType.Same:
                    SetLink((char)0x00 + "");
                    break;
                case SupbookType.External:
                    if (supbook.SheetNamesList == null)
                    {
                        SetLink(supbook.EncodedURL);
                    }
                    else
                    {
                        SetExternal(supbook.EncodedURL, supbook.SheetNamesList);
                    }
                    break;
            }
        }

        /// <summary>
        /// Bytes 0-1 take the two bytes BitConverter gives for sheetNumber; bytes 2-3 are a fixed
        /// pair.
        /// </summary>
        internal void SetInternal(ushort sheetNumber)
        {
            this.Length = 0x0004;
            this.data = new byte[4];

            //sheetNumber		
            data[0] = BitConverter.GetBytes(sheetNumber)[0];
            data[1] = BitConverter.GetBytes(sheetNumber)[1];

            data[2] = 0x01;
            data[3] = 0x04;
        }

        /// <summary>
        /// Byte 0 is 1, byte 1 stays zero and bytes 2-3 are a fixed pair.
        /// </summary>
        internal void SetAddIn()
        {
            this.Length = 0x0004;
            this.data = new byte[4];
            data[0] = 0x01;

            data[2] = 0x01;
            data[3] = 0x3A;
        }


        /// <summary>
        /// Bytes 0-1 stay zero; SetExternal puts the sheet count there. Bytes 2-3 take the
        /// character count, and byte 4 is 0 when the helper returned one byte per character,
        /// otherwise 1. The encoded name starts at byte 5. A null or empty name gives five zero
        /// bytes. Example: "a.xls" encoded as 5 bytes gives flag 0 and Length 10; encoded as 10
        /// bytes it gives flag 1 and Length 15.
        /// </summary>
        [JavaThrows(true)]
        internal void SetLink(string encodedFileName)
        {
            if (string.IsNullOrEmpty(encodedFileName))
            {
                this.Length = 0x0005;
                this.data = new byte[5];
            }
            else
            {
                byte[] stringData = BiffStringHelper.GetStringData(encodedFileName);

                this.Length = (short)(0x0005 + stringData.Length);
                this.data = new byte[(int)this.Length];

                //cch
                Array.Copy(BitConverter.GetBytes(encodedFileName.Length), 0, data, 0x02, 2);
                data[4] = (encodedFileName.Length == stringData.Length) ? (byte)0x00 : (byte)0x01;
                Array.Copy(stringData, 0, data, 0x05, stringData.Length);
            }
        }

        /// <summary>
        /// Lays out the URL as SetLink does, then each sheet name as a two-byte character count, a
        /// width flag byte and its encoded bytes. Names fill the main record until the next one
        /// would pass 0x2020 bytes. From that name on, all go to continue records, even ones that
        /// would still fit, so the order is kept.
        /// </summary>
        [JavaThrows(true)]
        internal void SetExternal(string encodedFileName, string[] sheetNamesList)
        {
            byte[] stringData = BiffStringHelper.GetStringData(encodedFileName);

            // A null encoding counts as an empty URL, which leaves bytes 2-4 zero.
            if (stringData == null)
            {
                stringData = new byte[0];
            }

            this.Length = (short)(0x0005 + stringData.Length);

            byte[][] sheetStringData = new byte[sheetNamesList.Length][];

            int continueNeededIndex = -1;
            for (int i = 0; i < sheetNamesList.Length; i++)
            {
                sheetStringData[i] = BiffStringHelper.GetStringData(sheetNamesList[i]);

                // Example: a 10-byte URL starts Length at 15. Four names of 2000 encoded bytes add
                // 2003 each to reach 8027, and a fifth would make 10030, above 0x2020 (8224), so
                // index 4 becomes continueNeededIndex.
                if (continueNeededIndex == -1)
                {
                    int size = 3 + ((sheetStringData[i] == null) ? 0 : sheetStringData[i].Length);
                    if (this.Length + size > 0x2020)//the max size of record is 0x2020
                    {
                        continueNeededIndex = i;
                    }
                    else
                    {
                        this.Length += (short)size;
                    }
                }
            }

            // Bytes 0-1 get the full sheet count, including names that land in continue records.
            this.data = new byte[(int)this.Length];

            //ctab
            Array.Copy(BitConverter.GetBytes((ushort)sheetNamesList.Length), 0, data, 0x00, 2);

            if (stringData.Length > 0)
            {
                //Encode Url length.
                Array.Copy(BitConverter.GetBytes((ushort)encodedFileName.Length), 0, data, 0x02, 2);
                data[4] = (encodedFileName.Length == stringData.Length) ? (byte)0x00 : (byte)0x01;
                Array.Copy(stringData, 0, data, 0x05, stringData.Length);
            }

            int offset = 0x05 + stringData.Length;
            int end = continueNeededIndex == -1 ? sheetNamesList.Length : continueNeededIndex;
            for (int i = 0; i < end; i++)
            {
                // A null or empty name is written as a zero count and a zero flag with no text,
                // three bytes in all.
                if (string.IsNullOrEmpty(sheetNamesList[i]))
                {
                    Array.Copy(BitConverter.GetBytes(0x0000), 0, data, offset, 2);
                    data[offset + 2] = 0x00;
                    offset += 3;
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes((ushort)sheetNamesList[i].Length), 0, data, offset, 2);
                    data[offset + 2] = (byte)((sheetNamesList[i].Length == sheetStringData[i].Length) ? 0 : 1);
                    Array.Copy(sheetStringData[i], 0, data, offset + 3, sheetStringData[i].Length);
                    offset += 3 + sheetStringData[i].Length;
                }
            }
            // Each continue record gathers names until the next one would pass 0x2020 bytes. The
            // gathered names are then copied into a buffer of exactly dataLen bytes, and the
            // current name opens the next record. continueNeededIndex serves as the copy cursor,
            // so each name is written once, and whatever remains is flushed after the loop.
            if (continueNeededIndex != -1)
            {
                //Generate continue record.
                int dataLen = 0x00;
                m_ContinueList = new ArrayList();
                for (int i = continueNeededIndex; i < sheetNamesList.Length; i++)
                {
                    int size = 3 + ((sheetStringData[i] == null) ? 0 : sheetStringData[i].Length);
                    if (dataLen + size > 0x2020)//the max size of continue record is 0x2020
                    {
                        byte[] newData = new byte[dataLen];
                        offset = 0x00;
                        for (; continueNeededIndex < i; continueNeededIndex++)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)sheetNamesList[continueNeededIndex].Length), 0, newData, offset, 2);
                            if (sheetStringData[continueNeededIndex] == null)
                            {
                                //When sheetname equals "", sheetNameData is null.
                                newData[offset + 2] = 0x00;
                                offset += 3;
                            }
                            else
                            {
                                newData[offset + 2] = (byte)(((sheetNamesList[continueNeededIndex].Length == sheetStringData[continueNeededIndex].Length)) ? 0 : 1);

                                Array.Copy(sheetStringData[continueNeededIndex], 0, newData, offset + 0x03, sheetStringData[continueNeededIndex].Length);

                                offset += (3 + sheetStringData[continueNeededIndex].Length);
                            }
                        }
                        ContinueRecord continueRecord = new ContinueRecord();
                        continueRecord.SetData(newData);
                        m_ContinueList.Add(continueRecord);
                        dataLen = 0x00;
                    }
                    dataLen += size;
                }
                if (dataLen != 0)
                {
                    offset = 0x00;
                    byte[] newData = new byte[dataLen];
                    for (; continueNeededIndex < sheetNamesList.Length; continueNeededIndex++)
                    {
                        Array.Copy(BitConverter.GetBytes((ushort)sheetNamesList[continueNeededIndex].Length), 0, newData, offset, 2);
                        if (sheetNamesList[continueNeededIndex] == null || sheetStringData[continueNeededIndex] == null)
                        {
                            //When sheetname equals "", sheetNameData is null.
                            newData[offset + 2] = 0x00;
                            offset += 0x03;
                        }
                        else
                        {
                            newData[offset + 2] = (byte)(((sheetNamesList[continueNeededIndex].Length == sheetStringData[continueNeededIndex].Length)) ? 0 : 1);

                            Array.Copy(sheetStringData[continueNeededIndex], 0, newData, offset + 0x03, sheetStringData[continueNeededIndex].Length);

                            offset += (3 + sheetStringData[continueNeededIndex].Length);
                        }
                    }
                    ContinueRecord tmpRecord = new ContinueRecord();
                    tmpRecord.SetData(newData);
                    m_ContinueList.Add(tmpRecord);
                }
            }
        }

        /// <summary>
        /// Upper-cases the path, splits it on backslashes and writes it in ASCII in one of three
        /// layouts: bare file name, drive-letter path or relative path. In each, a 0x06 byte
        /// follows the path, two bytes are skipped, and a fixed six-character sheet name fills the
        /// last six bytes. Bytes 0 and 5 are set to 1 at the end.
        /// </summary>
        [JavaThrows(true)]
        internal void SetAddIn(string addInFileName)
        {
            string fileName = addInFileName.ToUpper();
            string[] fileNameArray = fileName.Split('\\');
            ushort encodedUrlLength;
            // Example: "A.XLA" gives Length 21, URL length 7 at bytes 2-3, the name at bytes 7-11,
            // 0x06 at byte 12 and the sheet name at bytes 15-20.
            if (fileNameArray.Length == 1)
            {
                //only file name
                this.Length = (short)(0x07 + fileNameArray[0].Length + 0x09);
                this.data = new byte[(int)this.Length];

                encodedUrlLength = (ushort)(0x2 + fileNameArray[0].Length);
                Array.Copy(BitConverter.GetBytes(encodedUrlLength), 0, data, 0x02, 2);

                //file name
                Array.Copy(Encoding.ASCII.GetBytes(fileNameArray[0]), 0, data, 0x07, fileNameArray[0].Length);
                data[7 + fileName.Length] = 0x06;

                //sheetname
                string sheetName = "abcdef";
                Array.Copy(Encoding.ASCII.GetBytes(sheetName), 0, data, fileNameArray[0].Length + 10, 6);
                data[6] = 0x08;
            }
            else
            {
                // Backslashes become 0x03, and the colon and first separator are dropped. Example:
                // "C:\ADDINS\X.XLA" becomes 13 characters ("C", "ADDINS", 0x03, "X.XLA"), so
                // Length is 29, the URL length 15, 0x06 sits at byte 20 and "Sheet1" fills bytes
                // 23-28.
                if (fileName[1] == ':')
                {
                    fileName = fileName.Replace('\\', '\x3');
                    fileName = fileName[0].ToString() + fileName.Substring(3, fileName.Length - 3);
                    this.Length = (short)(fileName.Length + 0x10);
                    this.data = new byte[(int)this.Length];
                    data[0x06] = 0x01;

                    //Encode Urllength.
                    Array.Copy(BitConverter.GetBytes((ushort)(fileName.Length + 0x02)), 0, data, 0x02, 2);

                    //url
                    Array.Copy(Encoding.ASCII.GetBytes(fileName), 0, data, 0x07, fileName.Length);

                    int sheetNameOffset = data.Length - 9;
                    data[sheetNameOffset] = 0x06;

                    //sheetname
                    string sheetName = "Sheet1";
                    Array.Copy(Encoding.ASCII.GetBytes(sheetName), 0, data, sheetNameOffset + 3, 6);
                }
                else
                {
                    // Parts are joined with 0x03, which keeps the path's character count, so
                    // Length is that count plus 16.
                    this.Length = (short)(fileName.Length + 0x10);
                    this.data = new byte[(int)this.Length];
                    encodedUrlLength = (ushort)(0x2 + fileName.Length);
                    Array.Copy(BitConverter.GetBytes(encodedUrlLength), 0, data, 0x02, 2);
                    int offset = 7;
                    for (int i = 0; i < fileNameArray.Length; i++)
                    {
                        Array.Copy(Encoding.ASCII.GetBytes(fileNameArray[i]), 0, data, offset, fileNameArray[i].Length);
                        offset += fileNameArray[i].Length;
                        if (i < fileNameArray.Length - 1)
                        {
                            data[offset] = 0x03;
                            offset++;
                        }
                    }
                    data[6] = 0x08;
                    //sheetname
                    data[offset] = 0x06;
                    string sheetName = "abcdef";
                    Array.Copy(Encoding.ASCII.GetBytes(sheetName), 0, data, offset + 3, 6);
                }
            }

            data[0] = 0x01;
            data[0x05] = 0x01;
        }
        #endregion

        /// <summary>
        /// Writes the two-byte identifier and the Length field, not data.Length, ahead of the body;
        /// the Set methods keep the two equal. Continue records follow in the order SetExternal
        /// added them.
        /// </summary>
        internal void WriteRecord(DataOutStream outStream)
        {
            byte[] recordData = null;
            recordData = new byte[data.Length + 4];
            Array.Copy(BitConverter.GetBytes(Identifier), 0, recordData, 0, 2);
            Array.Copy(BitConverter.GetBytes(Length), 0, recordData, 2, 2);
            Array.Copy(data, 0, recordData, 4, data.Length);
            outStream.WriteData(recordData);
            if (m_ContinueList != null && m_ContinueList.Count != 0)
            {
                for (int i = 0; i < m_ContinueList.Count; i++)
                {
                    ContinueRecord cRecord = (ContinueRecord)m_ContinueList[i];
                    cRecord.WriteRecord(outStream);
                }
            }
        }
    }
}

/*
 * Reads a comments part record by record, adding each comment to the sheet at the top-left cell of
 * its reference range. Author records fill authorList in arrival order, and each comment's author
 * id indexes that list, so authors must come before the comments that name them. A text record
 * applies to the most recently added comment. The loop ends at BrtEndComments, and unhandled
 * records are skipped by size.
 */
using System;
using System.Collections;
using Aspose.Cells.Converter;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Summary description for XlsbCommentsReader.
    /// </summary>
    internal class XlsbCommentsReader
    {
        [CXXRawPointerMember]
        XlsbReader xlsbReader;

        [CXXRawPointerMember]
        Workbook workbook;

        [CXXRawPointerMember]
        DataImpWhole GlobalData;

        [CXXRawPointerMember]
        XlsbBinaryReader reader;

        int id;

        byte[] recordData;

        int length;

        /// <summary>
        /// Filled in arrival order by BrtCommentAuthor records; Read never clears it, so a second
        /// Read on the same instance appends after the authors already held.
        /// </summary>
        ArrayList authorList;

        [CXXRawPointerMember]
        DataImpWorksheet sheetInfo;
        [CXXRawPointerMember]
        Worksheet sheet;

        internal XlsbCommentsReader(XlsbReader reader)
        {
            this.xlsbReader = reader;
            this.workbook = reader._workbook;
            this.GlobalData = reader._impData;
            this.authorList = new ArrayList();
        }


        internal void Read(DataImpWorksheet sheetInfo, XlsbBinaryReader binaryReader)
        {
            this.reader = binaryReader;
            this.sheetInfo = sheetInfo;
            this.sheet = sheetInfo.Worksheet;

            Comment comment = null;
            while (true)
            {
                this.id = reader.ReadRecordId();
                switch (id)
                {
                    case (int)XlsbRecordType.BrtEndComments:
                        reader.Seek(1);
                        return;

                    case XlsbRecordType.BrtBeginComment:
                        this.recordData = reader.ReadRecordData();
                        // Layout: Int32 author id at 0, the cell reference from offset 4, and in a
                        // 36-byte record a 16-byte id at offset 20.
                        int authorId = BitConverter.ToInt32(this.recordData, 0);
                        CellArea area = XlsbHelper.ReadRef(this.recordData, 4);
                        int index = sheet.m_Comments.Add(area.StartRow, area.StartColumn);
                        comment = sheet.m_Comments[index];
                        // An id outside 0 to Count-1 leaves the author unset rather than failing.
                        if (authorId < authorList.Count && authorId >= 0)
                            comment._Author = (string)this.authorList[authorId];
                        // The uid is set only for a 36-byte record whose bytes 20 to 35 are not
                        // all zero; the Guid is formatted in its default hyphenated form and
                        // wrapped in braces.
                        if (this.recordData.Length == 36)
                        {
                            bool flag = false;
                            for (int i = 20; i < this.recordData.Length; i++)
                            {
                                if (this.recordData[i] != 0)
                                {
                                    flag = true;
                                    break;
                                }
                            }

                            if (flag)
                            {
                                byte[] uidbytes = new byte[16];
                                Array.Copy(this.recordData, 20, uidbytes, 0, 16);
                                Guid uid = new Guid(uidbytes);
                                comment.uid = "{" + uid.ToString() + "}";
                            }
                        }
                        break;
                    case XlsbRecordType.BrtCommentText:
                        this.recordData = reader.ReadRecordData();
                        // Text arriving before any BrtBeginComment is still read, which keeps the
                        // stream position right, and then dropped.
                        if (comment != null)
                        {
                            XlsbHelper.SetTxo(this.workbook.Worksheets, GlobalData.FontMap, comment.Txo, this.recordData, 0);
                        }
                        break;
                    case XlsbRecordType.BrtCommentAuthor:
                        this.recordData = reader.ReadRecordData();
                        string authorValue = XlsbHelper.ReadString(this.recordData, 0);
                        this.authorList.Add(authorValue);
                        break;

                    default:
                        this.length = reader.ReadRecordSize();
                        reader.Seek(this.length);
                        break;
                }
            }
        }
    }
}

/*
 * Writes one worksheet's comments as an XLSB entry: BrtBeginComments, an author table, the comment
 * list, then BrtEndComments. The constructor builds the author table up front, so each comment can
 * refer to its author by index. Authors are written before comments, which is the order the reader
 * needs to resolve those indexes.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.OpenXML;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Xml;
using Aspose.Cells.Serialization;

namespace Aspose.Cells.OpenXLSB
{
	/// <summary>
	/// Summary description for XlsbCommentsWriter.
	/// </summary>
	internal class XlsbCommentsWriter : XlsbEntryWriter
	{
		DataExpWorksheet _expWorksheetData;

		/// <summary>
		/// Maps each distinct author to its position in _authorList; the two are filled together
		/// and stay in step.
		/// </summary>
		Hashtable _authorMap;

		ArrayList _authorList;

        internal XlsbCommentsWriter(DataExpWorksheet sheetInfo)
        {
            this._expWorksheetData = sheetInfo;
            this._authorMap = new Hashtable();
            this._authorList = new ArrayList();
            // First occurrence wins: authors A, B, A give _authorList [A, B] and the map A→0, B→1.
            // A null author cannot be used, since Hashtable rejects null keys.
            for (int i = 0; i < this._expWorksheetData.Worksheet.m_Comments.Count; i++)
            {
                Comment comment = this._expWorksheetData.Worksheet.m_Comments[i];
                if (this._authorMap[comment._Author] == null)
                {
                    this._authorMap.Add(comment._Author, this._authorList.Count);
                    this._authorList.Add(comment._Author);
                }
            }
        }

        internal override void Write(Aspose.Cells.Zip.ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(EntryName, stream);

            XlsbRecord rec = new XlsbRecord(XlsbRecordType.BrtBeginComments);
            rec.WriteRecord(stream);

            WriteCommentsAuthor(stream);

            WriteCommentList(stream);
            rec = new XlsbRecord(XlsbRecordType.BrtEndComments);
            rec.WriteRecord(stream);
		}

        private void WriteCommentsAuthor(System.IO.Stream stream)
        {
            XlsbRecord rec = new XlsbRecord(XlsbRecordType.BrtBeginCommentAuthors);
            rec.WriteRecord(stream);
            for (int i = 0; i < this._authorList.Count; i++)
            {
                string authorStr = (string)this._authorList[i];
                XlsbCommentAuthorRecord authorRec = new XlsbCommentAuthorRecord(authorStr);
                authorRec.WriteRecord(stream);
            }
            rec = new XlsbRecord(XlsbRecordType.BrtEndCommentAuthors);
            rec.WriteRecord(stream);
        }

        private void WriteCommentList(System.IO.Stream stream)
        {
            XlsbRecord rec = new XlsbRecord(XlsbRecordType.BrtBeginCommentList);
            rec.WriteRecord(stream);
            for (int i = 0; i < this._expWorksheetData.Worksheet.m_Comments.Count; i++)
            {
                Comment comment = this._expWorksheetData.Worksheet.m_Comments[i];
                WriteCommentText(comment, stream);
            }
            rec = new XlsbRecord(XlsbRecordType.BrtEndCommentList);
            rec.WriteRecord(stream);
        }

        private void WriteCommentText(Comment comment, Stream stream)
        {
            // Looks up the index assigned in the constructor. The text record is added only when
            // Txo.Text is non-null, and BrtEndComment closes every comment.
            XlsbBeginCommentRecord comRec = new XlsbBeginCommentRecord((int)this._authorMap[comment.Author], comment);
            comRec.WriteRecord(stream);

            if (comment.Txo.Text != null)
            {
                XlsbCommentTextRecord textRec = new XlsbCommentTextRecord();
                textRec.SetText(comment.Txo, this._expWorksheetData.Workbook);
                textRec.WriteRecord(stream);
            }

            XlsbRecord er = new XlsbRecord(XlsbRecordType.BrtEndComment);
            er.WriteRecord(stream);
        }
	}
}

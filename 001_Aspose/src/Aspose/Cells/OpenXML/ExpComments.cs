/*
 * Writes a worksheet's comments as a SpreadsheetML comments part. The constructor scans the
 * comments once and gives each distinct author a string index in first-seen order. Write then
 * emits the authors list in that order, followed by one comment element per comment that points to
 * its author by that index. Each comment's text is written as formatted runs, one per
 * character-formatting range.
 */
using System;
using System.Collections;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    internal class ExpComments : EntryWriter
    {
        DataExpWorksheet _expWorksheetData;

        /// <summary>
        /// Maps an author to its position in _authorList, stored as a string for the authorId
        /// attribute; for authors "A", "B", "A" it holds A→"0", B→"1".
        /// </summary>
        Hashtable _authorMap;

        ArrayList _authorList;
        internal ExpComments(DataExpWorksheet expWorksheetData)
        {
            this._expWorksheetData = expWorksheetData;
            _authorMap = new Hashtable();
            _authorList = new ArrayList();
            for (int i = 0; i < _expWorksheetData.Worksheet.m_Comments.Count; i++)
            {
                Comment comment = _expWorksheetData.Worksheet.m_Comments[i];
                // The Hashtable indexer yields null for an unknown key, so only an author's first
                // occurrence is added and later duplicates reuse its index.
                if (_authorMap[comment._Author] == null)
                {
                    _authorMap.Add(comment._Author, OpenXMLUtil.CvtToString(_authorList.Count));
                    _authorList.Add(comment._Author);
                }
            }

        }

        internal override void Write(XmlTextWriter writer)
        {
            // Checked before anything is written, so an interrupted export leaves the writer
            // without even the XML declaration.
            if (this._expWorksheetData.Workbook.m_InterruptMonitor.CheckInterrupt())
                return;
            writer.WriteStartDocument(true);

            writer.WriteStartElement("comments");
            writer.WriteAttributeString("xmlns", _expWorksheetData.ExpData.SchemasHelper.SpreadsheetmlMain);
            writer.WriteAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            // Marks the xr prefix as ignorable so readers that do not know that namespace can skip
            // the xr:uid attributes written per comment.
            writer.WriteAttributeString("mc:Ignorable", "xr");
            writer.WriteAttributeString("xmlns:xr", "http://schemas.microsoft.com/office/spreadsheetml/2014/revision");


            writer.WriteStartElement("authors");
            // Order here must match the indices stored in _authorMap, since authorId refers to an
            // author by position.
            for (int i = 0; i < _authorList.Count; i++)
            {
                writer.WriteStartElement("author");
                writer.WriteString((string)_authorList[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();


            writer.WriteStartElement("commentList");
            for (int i = 0; i < _expWorksheetData.Worksheet.m_Comments.Count; i++)
            {
                Comment comment = _expWorksheetData.Worksheet.m_Comments[i];
                WriteOneComment(writer, comment);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();

        }
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        void WriteOneComment(XmlTextWriter writer, Comment comment)
        {

            writer.WriteStartElement("comment");
            string cellName = CellsHelper.CellIndexToName(comment.Row, comment.Column);
            writer.WriteAttributeString("ref", cellName);
            writer.WriteAttributeString("authorId", (string)_authorMap[comment._Author]);

            // shapeId and xr:uid are emitted only together, and only when the comment carries a
            // uid.
            if (!string.IsNullOrEmpty(comment.uid))
            {
                writer.WriteAttributeString("shapeId", "0");
                writer.WriteAttributeString("xr:uid", comment.uid);
            }

            writer.WriteStartElement("text");
            // Each FontSetting describes a StartIndex/Length slice of Txo.Text; when it has no
            // font of its own, the run uses its paragraph's font.
            ArrayList list = comment.Txo.GetCharacters(false, false);
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
               FontSetting fs=(FontSetting)list[i];
               Font font=fs.GetInternalFont();
               if (font == null)
               {
                   font = fs.Paragraph.m_Font;
               }
               string s = comment.Txo.Text.Substring(fs.StartIndex, fs.Length);
               WriteR(writer, font, s);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        void WriteR(XmlTextWriter writer, Font font, string text)
        {
            writer.WriteStartElement("r");

            // A null font yields a run with no rPr, so the text keeps default formatting.
            if (font != null)
            {
                writer.WriteStartElement("rPr");
                ExpStyles.WriteFontSubElms(font, writer, "rFont");
                writer.WriteEndElement();
            }
            writer.WriteStartElement("t");
		    // xml:space="preserve" is added only when OpenXMLUtil.TextNeedSpaceAttr says the text
		    // needs it, so its whitespace survives reading.
		    if(text!=null && OpenXMLUtil.TextNeedSpaceAttr(text))
		          writer.WriteAttributeString("xml:space", null, "preserve");
		

            string runText = text;
            writer.WriteString(runText);
            writer.WriteEndElement();
            
            writer.WriteEndElement();
            
        }
    }
}

/*
 * Writes OEBPS/toc.ncx, the table of contents. It holds a head with the shared book id and fixed
 * depth and page counts, the workbook title, and one navPoint per exported sheet. Sheet order and
 * file names come from the shared HTMLExportHelper, so each navPoint targets the same page file
 * that content.opf lists. _expHelper must be assigned before Write runs.
 */
using System;
using Aspose.Cells.Xml;
using Aspose.Cells.HTML;
using Aspose.Cells.Internal;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.EPUB
{
    class NcxWriter : EntryWriter
    {
        private Workbook _workbook;
        internal HTMLExportHelper _expHelper;
        internal EpubVersion Version = EpubVersion.Epub2;

        public NcxWriter(Workbook workbook)
        {
            _workbook = workbook;
            EntryName = "OEBPS/toc.ncx";
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteInnerString("<!DOCTYPE ncx PUBLIC \"-//NISO//DTD ncx 2005-1//EN\" \"http://www.daisy.org/z3986/2005/ncx-2005-1.dtd\">");
            writer.WriteStartElement("ncx");
            writer.WriteAttributeString("version", "2005-1");
            // A workbook without a language setting is labelled as US; the country code is mapped
            // to a culture name for xml:lang.
            CountryCode countryCode = _workbook.Settings.LanguageCode;
            if (countryCode == CountryCode.Default) countryCode = CountryCode.USA;
            writer.WriteAttributeString("xml:lang", Format.LangCode.GetCultureName(Format.LangCode.GetLangCode(countryCode)));
            writer.WriteAttributeString("xmlns", "http://www.daisy.org/z3986/2005/ncx/");

            WriteHead(writer);
            WriteTitle(writer);
            WriteNav(writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private void WriteHead(XmlTextWriter writer)
        {
            writer.WriteStartElement("head");
            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "dtb:uid");
            // Same urn:uuid value as the OPF dc:identifier, through the shared EpubWriter.guid.
            writer.WriteAttributeString("content", "urn:uuid:" + EpubWriter.guid);
            writer.WriteFullEndElement();

            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "dtb:depth");
            // Depth is 1 because WriteNav emits a flat list with no nested navPoints; both page
            // counts are 0 since no page list is written.
            writer.WriteAttributeString("content", "1");
            writer.WriteFullEndElement();

            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "dtb:generator");
            writer.WriteAttributeString("content", Aspose.Cells.Internal.Porting.PalMiscUtil.GetProducer());
            writer.WriteFullEndElement();

            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "dtb:totalPageCount");
            writer.WriteAttributeString("content", "0");
            writer.WriteFullEndElement();

            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "dtb:maxPageNumber");
            writer.WriteAttributeString("content", "0");
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        private void WriteTitle(XmlTextWriter writer)
        {
            writer.WriteStartElement("docTitle");
            writer.WriteElementString("text", _workbook.BuiltInDocumentProperties.Title);
            writer.WriteEndElement();
        }

        private void WriteNav(XmlTextWriter writer)
        {
            writer.WriteStartElement("navMap");

            for (int i = 0; i < _expHelper._sheetList.Length; i++)
            {
                int pageNo = i + 1;
                Worksheet sheet = _expHelper._sheetList[i];

                writer.WriteStartElement("navPoint");
                // Ids and playOrder count from 1 in sheet order, so the third sheet gets np3 and
                // playOrder 3.
                writer.WriteAttributeString("id", "np" + pageNo.ToString());
                writer.WriteAttributeString("playOrder", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(pageNo));

                writer.WriteStartElement("navLabel");
                // The sheet name becomes the label, which EpubReader turns back into a sheet name
                // through HandleSheetName when the book is read.
                writer.WriteElementString("text", sheet.Name);
                writer.WriteEndElement();

                writer.WriteStartElement("content");
                // Uses the same file name as manifest item body n, so a reader can locate the
                // page.
                writer.WriteAttributeString("src", HTMLExpWorksheet.GetSheetFileName(i));
                writer.WriteFullEndElement();

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }



    }
}

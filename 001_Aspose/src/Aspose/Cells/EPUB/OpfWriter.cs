/*
 * Writes OEBPS/content.opf. Package metadata comes from the workbook's built-in properties. The
 * manifest lists the stylesheet, toc.ncx, one XHTML page per exported sheet and each image
 * collected during export, and a spine reads the pages in sheet order. Ids tie the parts together:
 * spine itemrefs use the manifest body ids, the spine's toc attribute names the ncx item, and
 * unique-identifier names the dc:identifier. ImageFiles must be filled and _expHelper set before
 * Write is called, as EpubWriter does.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Xml;
using Aspose.Cells.OpenXML;
using Aspose.Cells.HTML;
using Aspose.Cells.Internal;

namespace Aspose.Cells.EPUB
{
    class OpfWriter : EntryWriter
    {
        private Workbook _workbook;
        internal HTMLExportHelper _expHelper;
        internal EpubVersion Version = EpubVersion.Epub2;

        /// <summary>
        /// Filled by EpubWriter with the default path of each exported image; only the file name is
        /// written, matching the OEBPS entry EpubWriter creates under that name.
        /// </summary>
        internal List<string> ImageFiles = new List<string>();

        public OpfWriter(Workbook workbook)
        {
            _workbook = workbook;
            this.EntryName = "OEBPS/content.opf";
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartDocument();

            writer.WriteStartElement("package");
            writer.WriteAttributeString("xmlns", EpubConstants.OpfNamespace);
            writer.WriteAttributeString("unique-identifier", "BookID");
            // Version defaults to Epub2, so the package is declared as 2.0 unless the field is
            // changed before Write.
            writer.WriteAttributeString("version", Version == EpubVersion.Epub3 ? "3.0" : "2.0");

            this.WriteMetadata(writer);
            this.WriteMainfest(writer);
            this.WriteSpine(writer);

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private void WriteMetadata(XmlTextWriter writer)
        {
            writer.WriteStartElement("metadata");
            writer.WriteAttributeString("xmlns:dc", EpubConstants.OpfMetadataNamespace);
            writer.WriteElementString("dc:title", this._workbook.BuiltInDocumentProperties.Title);

            // dc:creator is omitted when the author is empty.
            if (!String.IsNullOrEmpty(this._workbook.BuiltInDocumentProperties.Author))
            {
                writer.WriteElementString("dc:creator", this._workbook.BuiltInDocumentProperties.Author);
            }
           
            // Only the date part of the creation time is written, in year-month-day form.
            writer.WriteElementString("dc:date", this._workbook.BuiltInDocumentProperties.CreatedTime.ToString("yyyy-MM-dd"));

            writer.WriteStartElement("dc:identifier");
            // BookID is the id that the package's unique-identifier attribute refers to.
            writer.WriteAttributeString("id", "BookID");
            writer.WriteInnerString("urn:uuid:" + EpubWriter.guid);
            writer.WriteEndElement();

            CountryCode countryCode = _workbook.Settings.LanguageCode;
            if (countryCode == CountryCode.Default)
            {
                countryCode = CountryCode.USA;
            }
            writer.WriteElementString("dc:language", Format.LangCode.GetCultureName(Format.LangCode.GetLangCode(countryCode)));

            
            writer.WriteEndElement();
        }

        private void WriteMainfest(XmlTextWriter writer)
        {
            writer.WriteStartElement("manifest");

            writer.WriteStartElement("item");
            // Fixed items for the stylesheet and the NCX, which EpubWriter writes under these
            // names; the id ncx is the one the spine's toc attribute names.
            writer.WriteAttributeString("id", "css1");
            writer.WriteAttributeString("href", "stylesheet.css");
            writer.WriteAttributeString("media-type", "text/css");
            writer.WriteFullEndElement();

            writer.WriteStartElement("item");
            writer.WriteAttributeString("id", "ncx");
            writer.WriteAttributeString("href", "toc.ncx");
            writer.WriteAttributeString("media-type", "application/x-dtbncx+xml");
            writer.WriteFullEndElement();

            for (int i = 0; i < _expHelper._sheetList.Length; i++)
            {
                int pageNo = i + 1;
                Worksheet sheet = _expHelper._sheetList[i];

                writer.WriteStartElement("item");
                // Item ids body1, body2 and so on follow sheet order and are reused by WriteSpine.
                writer.WriteAttributeString("id", "body" + pageNo.ToString());
                writer.WriteAttributeString("href", HTMLExpWorksheet.GetSheetFileName(i));
                writer.WriteAttributeString("media-type", "application/xhtml+xml");
                writer.WriteFullEndElement();
            }

            for (int i = 0; i < this.ImageFiles.Count; i++)
            {
                string imagepath = ImageFiles[i];
                writer.WriteStartElement("item");
                // Each image is listed with its file name without extension as id and with media
                // type image/png.
                writer.WriteInnerAttributeString("id", System.IO.Path.GetFileNameWithoutExtension(imagepath));
                writer.WriteInnerAttributeString("href", System.IO.Path.GetFileName(imagepath));
                writer.WriteInnerAttributeString("media-type", "image/png");
                writer.WriteFullEndElement();
            }


            writer.WriteEndElement();
        }

        private void WriteSpine(XmlTextWriter writer)
        {
            writer.WriteStartElement("spine");
            writer.WriteAttributeString("toc", "ncx");
            // One itemref per sheet in export order, so the reading order equals the sheet order.
            for (int i = 0; i < _expHelper._sheetList.Length; i++)
            {
                int pageNo = i + 1;
                Worksheet sheet = _expHelper._sheetList[i];

                writer.WriteStartElement("itemref");
                writer.WriteAttributeString("idref", "body" + pageNo.ToString());
                writer.WriteFullEndElement();
            }
            writer.WriteEndElement();
        }



    }
}

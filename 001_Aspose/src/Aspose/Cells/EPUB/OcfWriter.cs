/*
 * Writes META-INF/container.xml, whose single rootfile points at OEBPS/content.opf, the entry name
 * that OpfWriter uses; EpubReader follows this path through OcfReader to find the package.
 */
using System;
using Aspose.Cells.Xml;
using Aspose.Cells.OpenXML;
using Aspose.Cells.HTML;

namespace Aspose.Cells.EPUB
{
    class OcfWriter : EntryWriter
    {
        private Workbook _workbook;
        internal HTMLExportHelper _expHelper;
        internal EpubVersion Version = EpubVersion.Epub3;
        public OcfWriter(Workbook workbook)
        {
            _workbook = workbook;
            this.EntryName = "META-INF/container.xml";
        }

        internal override void Write(XmlTextWriter writer)
        {
            writer.WriteStartElement("container");
            writer.WriteAttributeString("xmlns", "urn:oasis:names:tc:opendocument:xmlns:container");
            writer.WriteAttributeString("version", "1.0");

            writer.WriteStartElement("rootfiles");
            writer.WriteStartElement("rootfile");
            // This path has to stay equal to OpfWriter's EntryName for the package to be found.
            writer.WriteAttributeString("full-path", "OEBPS/content.opf");
            writer.WriteAttributeString("media-type", "application/oebps-package+xml");
            writer.WriteFullEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndDocument();





        }


    }
}

/*
 * Produces the package's [Content_Types].xml entry from the export's content-type list. Write
 * opens an XML writer for that entry name on the zip stream and passes the list to
 * WriteContentType, which writes a Types root. Under it, each entry becomes either a Default
 * element keyed by extension or an Override element keyed by part name. The static helpers accept
 * any writer and list.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    internal class ExpContentTypes : AbstractEntryWriter
    {
        [CXXRawPointerMember]
        DataExpWhole _expWhole;

        internal ExpContentTypes(DataExpWhole expWhole)
        {
            _expWhole = expWhole;
        }

        /// <summary>
        /// Returns a fixed priority of 99; this writer never varies it.
        /// </summary>
        internal override int WritePriority
        {
            get { return 99; }
        }

        internal override void Write(ZipOutputStream s)
        {
            // An interrupt skips creating the entry entirely.
            if (_expWhole.Workbook.m_InterruptMonitor.CheckInterrupt())
                return;

            // The writer targets an entry named [Content_Types].xml inside s and is created with
            // the producer string from PalMiscUtil.
            XmlTextWriter writer = Aspose.Cells.Xml.PalXmlStreamUtil.CreateXmlWriter("[Content_Types].xml", s, true, PalMiscUtil.GetProducer());
            WriteContentType(writer, _expWhole.ContentTypeList);
            writer.Flush();
        }

        internal static void WriteContentType(XmlTextWriter writer, List<DataContentType> contentTypeList)
        {
            writer.WriteStartDocument(true);
            writer.WriteStartElement("Types");
            writer.WriteAttributeString("xmlns", null, "http://schemas.openxmlformats.org/package/2006/content-types");
            // Entries keep list order, and IsDefault chooses between Default and Override, so each
            // entry produces exactly one element.
            for (int i = 0; i < contentTypeList.Count; i++)
            {
                DataContentType ct = contentTypeList[i];
                if (ct.IsDefault)
                    WriteDefault(writer, ct.Extension, ct.ContentType);
                else
                    WriteOverride(writer, ct.PartName, ct.ContentType);
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        [JavaThrows(true)]
        internal static void WriteDefault(XmlTextWriter writer, String extension, String contentType) 
        {
            // One Default element maps a file extension to a content type.
            writer.WriteStartElement("Default");
            writer.WriteAttributeString("Extension", null, extension);
            writer.WriteAttributeString("ContentType", null, contentType);
            writer.WriteEndElement();
        }

        [JavaThrows(true)]
        internal static void WriteOverride(XmlTextWriter writer, string partName, string contentType) 
        {
            // One Override element assigns a content type to a single part name.
            writer.WriteStartElement("Override");
            writer.WriteAttributeString("PartName", partName);
            writer.WriteAttributeString("ContentType", contentType);
            writer.WriteEndElement();
        }
    }
}

/*
 * Writes a workbook as one flat OpenDocument spreadsheet XML document rather than a zipped
 * package. Save wraps the caller's stream in a UTF-8 XmlTextWriter. Write then emits the
 * office:document root with its namespaces and mimetype, followed by meta, settings, font face
 * declarations and styles, automatic styles, master styles and finally the body. The same
 * XmlTextWriter is handed to the ODSWorkbookWriter, which writes the namespaces and the body, and
 * every helper writer is built from that workbook writer's _dataExpWorkbook. Close and Dispose
 * only dispose the workbook writer; the XML writer is flushed but never closed, so the stream is
 * left open for the caller.
 */
using System;
using System.IO;
using System.Text;

using Aspose.Cells.Xml;

namespace Aspose.Cells.Ods
{
    internal class FlatODSWriter : ICellsWriter, IDisposable
    {
        private ODSWorkbookWriter oDSWorkbookWriter;
        /// <summary>
        /// Created in Save and shared with oDSWorkbookWriter for the duration of Write.
        /// </summary>
        private XmlTextWriter _xmlWriter;

        internal FlatODSWriter(Workbook workbook, SaveOptions saveOptions)
        {
            this.oDSWorkbookWriter = new ODSWorkbookWriter(workbook, saveOptions);
        }

        public void Close()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            this.oDSWorkbookWriter.Dispose();
        }

        public void Save(Stream stream)
        {
            this._xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
            Write();
        }

        private void Write()
        {
            // This must happen before WriteDocumntXmlns and WriteBody, which write through the
            // workbook writer's own field rather than this one.
            this.oDSWorkbookWriter._xmlWriter = this._xmlWriter;

            this._xmlWriter.WriteStartDocument();
            this._xmlWriter.WriteStartElement("office:document");
            // Namespace declarations are attributes of the root, so they have to be written before
            // any child element is started; the mimetype attribute below has the same constraint.
            this.oDSWorkbookWriter.WriteDocumntXmlns();

            this._xmlWriter.WriteAttributeString("office:mimetype", "application/vnd.oasis.opendocument.spreadsheet");

            ODSMetaWriter xml_meta = new ODSMetaWriter(oDSWorkbookWriter._dataExpWorkbook);
            xml_meta.WriteOfficeMeta(this._xmlWriter);

            ODSSettingsWriter xml_settings = new ODSSettingsWriter(oDSWorkbookWriter._dataExpWorkbook);
            xml_settings.WriteOfficeSettings(this._xmlWriter);


            ODSStyleXmlWriter xml_styles = new ODSStyleXmlWriter(oDSWorkbookWriter._dataExpWorkbook);
            xml_styles.WriteFontFacesDecls(this._xmlWriter);
            xml_styles.WriteStyles(this._xmlWriter);

            ODSStyleWriter xml_style = new ODSStyleWriter(oDSWorkbookWriter._dataExpWorkbook);
            ODSAutomaticStylesWriter xml_aut_styles = new ODSAutomaticStylesWriter(oDSWorkbookWriter._dataExpWorkbook);
            // Both style writers emit into this one element, so it is opened and closed here
            // rather than by either of them.
            this._xmlWriter.WriteStartElement("office:automatic-styles");
            xml_style.WriteAutomaticStylesContent(this._xmlWriter);
            xml_aut_styles.WriteAutomaticStylesContent(this._xmlWriter);
            this._xmlWriter.WriteEndElement();

            ODSMasterStylesWriter xml_mstyles = new ODSMasterStylesWriter(oDSWorkbookWriter._dataExpWorkbook);
            xml_mstyles.Write(this._xmlWriter);

            // The body is written last, inside the still-open root, which the next line closes.
            this.oDSWorkbookWriter.WriteBody();
            this._xmlWriter.WriteEndElement();

            this._xmlWriter.WriteEndDocument();
            // This flush is needed because the writer is never closed here; without it, buffered
            // output might not reach the stream.
            this._xmlWriter.Flush();
        }
    }
}

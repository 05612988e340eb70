/*
 * Base for writers whose entry is XML. It opens an XmlTextWriter on the zip entry, calls the
 * subclass's XML Write, then flushes. Subclasses only ever produce XML.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directives

    using Aspose.Cells.Zip;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;

    #endregion Using Directives

    internal abstract class EntryWriter : AbstractEntryWriter {
        internal override void Write(ZipOutputStream s) {
            // The writer is created for EntryName on the zip stream, so EntryName must be set
            // before Write runs.
            XmlTextWriter xmlWriter = PalXmlStreamUtil.CreateXmlWriter(EntryName, s, true);
            Write(xmlWriter);
            xmlWriter.Flush();
        }

        [JavaThrows(true)]
        internal abstract void Write(XmlTextWriter writer);
    }
}

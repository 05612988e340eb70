/*
 * Writes a prebuilt string into the entry verbatim, adding no XML declaration and no escaping.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directives

    using Aspose.Cells.Xml;
    using Aspose.Cells.Zip;

    #endregion Using Directives

    internal class RawEntryWriter : EntryWriter {
        string _raw;

        internal RawEntryWriter(string raw) {
            _raw = raw;
        }

        internal override void Write(XmlTextWriter writer) {
            writer.WriteRaw(_raw);
            writer.Flush();
        }
    }
}

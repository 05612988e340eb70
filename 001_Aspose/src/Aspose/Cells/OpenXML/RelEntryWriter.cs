/*
 * Writes a package relationships entry listing every relationship in a RelHashMap.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using Aspose.Cells;
    using Aspose.Cells.Zip;
    using Aspose.Cells.Xml;

    #endregion Using Directive

    /// <summary>
    /// Writer for repository(.RELS) entries.
    /// </summary>
    internal class RelEntryWriter : AbstractEntryWriter {
        RelHashMap map;
        internal RelEntryWriter(RelHashMap map) {
            this.map = map;
        }

        internal override void Write(ZipOutputStream s) {
            // An empty map returns before any writer is created, so no .rels entry is added at
            // all.
            if (map.Count == 0) return;
            var writer = PalXmlStreamUtil.CreateXmlWriter(EntryName, s, true);
            writer.WriteStartDocument(true);
            writer.WriteStartElement("Relationships");
            writer.WriteAttributeString(null, "xmlns", null, "http://schemas.openxmlformats.org/package/2006/relationships");
            // Hashtable enumeration order is not insertion order, so relationships may come out in
            // any order.
            foreach (DataRelationship r in map.Map.Values) {
                WriteOneRelationship(writer, r);
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        internal static void WriteOneRelationship(XmlTextWriter writer, DataRelationship rel) {
            writer.WriteStartElement("Relationship");
            writer.WriteAttributeString("Id", rel.Id);
            writer.WriteAttributeString("Type", rel.Type);
            writer.WriteAttributeString("Target", rel.Target);
            // TargetMode is written only when non-empty. It is absent for the usual internal
            // targets added without a mode.
            if (!string.IsNullOrEmpty(rel.TargetMode)) {
                writer.WriteAttributeString("TargetMode", rel.TargetMode);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// At 99, this is the highest priority shown, so relationship entries sort after every
        /// other writer here.
        /// </summary>
        internal override int WritePriority {
            get {
                return 99;
            }
        }
    }
}

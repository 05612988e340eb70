/*
 * Writes the richValueRels part, emitting one rel element per relationship id in the list. The ids
 * are written in list order, each as r:id under the relationships namespace.
 */
using Aspose.Cells.Xml;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXML
{
    class ExpRichValueRels : EntryWriter
	{
        /// <summary>
        /// rels list. r:id
        /// </summary>
        private List<String> _rels;
        /// <summary>
        /// Keeps the caller's list without copying it, so ids added to that list before Write runs
        /// are included.
        /// </summary>
        internal ExpRichValueRels(List<String> rels)
        {
            _rels = rels;
        }
        internal override void Write(XmlTextWriter writer)
		{
            writer.WriteStartDocument();
            writer.WriteStartElement("richValueRels");
                writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2022/richvaluerel");
                writer.WriteInnerAttributeString("xmlns:r", Ecma376SchemasConst.Relationships);
                foreach (string rel in _rels)
                {
                    writer.WriteStartElement("rel");
                    writer.WriteInnerAttributeString("r:id", rel);
                    writer.WriteEndElement();
                }
            writer.WriteEndElement();

            writer.WriteEndDocument();
        }
    }
}

/*
 * Writes the web-image supporting data document: a webImagesSrd root in the richdatawebimage
 * namespace, with the relationships namespace bound to r. Each entry of the id list becomes one
 * webImageSrd element. WriteAddress adds up to three children to it, each carrying only an r:id
 * relationship reference.
 */
using Aspose.Cells.Xml;
using Aspose.Cells.Utility;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Ole;
using Aspose.Cells.Ole.Excel;
using Aspose.Cells.Ole.Word;
using Aspose.Cells.Ole.Visio;
using Aspose.Cells.Ole.PowerPoint;
using Aspose.Cells.OleStd;
using Aspose.Cells.SpreadML.Mapping;
using Aspose.Cells.Tables;
using Aspose.Cells.Comment;
using Aspose.Cells.Schema;
using Aspose.Cells.Pivot;
using Aspose.Cells.ExternalConnections;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.BZip2;

using System.Xml;
using System.Xml.Schema;

using Aspose.Cells.GS;
using Aspose.Cells.NorneToystem;

using Aspose.Cells.Handlers;
using Aspose.Cells.Rendering;
using Aspose.Cells.AsposeIO;
using System.Collections.Generic;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal;
using Aspose.Cells.DigitalSignatures.Core;
using Aspose.Cells.OpenDocument;
using Aspose.Cells.HtmlConverter.Drawing;
using Aspose.Cells.RichDatas;

namespace Aspose.Cells.OpenXML
{
    internal class ExpRdRichValueWebImage : EntryWriter
    {
        /// <summary>
        /// Each array is read at indexes 0, 1 and 2 as the address, blip and moreImagesAddress
        /// relationship ids, so it needs at least three slots. A null slot skips that child.
        /// </summary>
        private System.Collections.Generic.List<string[]> _ids;

        internal ExpRdRichValueWebImage(System.Collections.Generic.List<string[]> ids)
        {
            this._ids = ids;
        }

        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("webImagesSrd");
            writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2020/richdatawebimage");
            writer.WriteInnerAttributeString("xmlns:r", Ecma376SchemasConst.Relationships);
            foreach (string[] ids in this._ids)
            {
                writer.WriteStartElement("webImageSrd");
                // Example: {"rId1", null, "rId2"} writes address and moreImagesAddress but no
                // blip.
                if (ids[0] != null)
                {
                    this.WriteAddress(writer, "address", ids[0]);
                }
                if (ids[1] != null)
                {
                    this.WriteAddress(writer, "blip", ids[1]);
                }
                if (ids[2] != null)
                {
                    this.WriteAddress(writer, "moreImagesAddress", ids[2]);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Writes an empty element whose only attribute is the given relationship id.
        /// </summary>
        private void WriteAddress(Aspose.Cells.Xml.XmlTextWriter writer, string node, string id)
        {
            writer.WriteStartElement(node);
            writer.WriteInnerAttributeString("r:id", id);
            writer.WriteEndElement();
        }
    }

}

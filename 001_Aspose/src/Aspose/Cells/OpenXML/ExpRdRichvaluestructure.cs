/*
 * Writes one of two rich value structure documents, chosen by the constructor flag. With the flag
 * set, it writes spbStructures in the richdata2 namespace from the supporting property bag
 * structures; otherwise it writes rvStructures in the richdata namespace from the ordinary
 * structures. Both share one body: a count, then one s element per structure holding its type
 * name, with one k element per key giving the key's name and value type string.
 */
using System;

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
    internal class ExpRdRichvaluestructure : EntryWriter
    {
        private Aspose.Cells.RichDatas.RichDataSetting _richData;
        /// <summary>
        /// Selects the source list together with the root element name and its namespace.
        /// </summary>
        private bool _isSpb;

        internal ExpRdRichvaluestructure(DataExpWhole expWhole, bool isSpb)
        {
            this._richData = expWhole.Workbook.Worksheets._RichData;
            this._isSpb = isSpb;
        }

        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            // The ordinary structure list is read first and replaced when _isSpb is set.
            System.Collections.Generic.List<RichValueStructure> list = this._richData._Structures;
            if (this._isSpb)
            {
                list = this._richData._SpbStructures;
                writer.WriteStartElement("spbStructures");
                writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata2");
            }
            else
            {
                writer.WriteStartElement("rvStructures");
                writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata");
            }
            // count equals the number of s elements in the chosen list.
            writer.WriteInnerAttributeString("count", list.Count);
            foreach (RichValueStructure structure in list)
            {
                writer.WriteStartElement("s");
                writer.WriteAttributeString("t", structure._Name);
                // A structure with a null key list is still written, as an s element with only its
                // t attribute.
                if (structure._keys != null)
                {
                    foreach (RichValueKey key in structure._keys)
                    {
                        writer.WriteStartElement("k");
                        writer.WriteAttributeString("n", key.Name);
                        writer.WriteInnerAttributeString("t", RichValueKey.ToValueTypeString(key.ValueType));
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

}

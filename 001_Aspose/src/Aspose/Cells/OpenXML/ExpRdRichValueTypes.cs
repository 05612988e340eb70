/*
 * Writes the rich value types document (rvTypesInfo) from the workbook's value type definitions.
 * The root declares the richdata2 default namespace, the markup-compatibility prefix and an
 * ignorable x prefix. A definition with no name becomes a global element. A named definition
 * becomes a type element inside a single types wrapper, which opens at the first named definition.
 * The stored Data of each definition is copied in as raw markup.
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

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal;
using Aspose.Cells.DigitalSignatures.Core;
using Aspose.Cells.OpenDocument;
using Aspose.Cells.HtmlConverter.Drawing;
using Aspose.Cells.RichDatas;

namespace Aspose.Cells.OpenXML
{
    internal class ExpRdRichValueTypes : EntryWriter
    {
        private Aspose.Cells.RichDatas.RichDataSetting _richData;

        internal ExpRdRichValueTypes(DataExpWhole expWhole)
        {
            this._richData = expWhole.Workbook.Worksheets._RichData;
        }

        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("rvTypesInfo");
            writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata2");
            writer.WriteInnerAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            writer.WriteInnerAttributeString("mc:Ignorable", "x");
            writer.WriteInnerAttributeString("xmlns:x", Ecma376SchemasConst.Main2006);
            // start stays true until the first named definition opens types. After the loop it
            // tells whether that wrapper must be closed.
            bool start = true;
            foreach (RichValueTypeDefinition current in this._richData._valueTypeDefinitions)
            {
                // The types wrapper stays open until the loop ends, so the order of definitions in
                // the list decides what is nested inside it.
                if (current.Name == null)
                {
                    writer.WriteStartElement("global");
                }
                else
                {
                    if (start)
                    {
                        writer.WriteStartElement("types");
                        start = false;
                    }
                    writer.WriteStartElement("type");
                    writer.WriteAttributeString("name", current.Name);
                }
                // WriteRaw inserts Data without escaping, so Data must already be markup that fits
                // inside this element.
                writer.WriteRaw(current.Data);
                writer.WriteEndElement();
            }
            if (!start)
            {
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

}

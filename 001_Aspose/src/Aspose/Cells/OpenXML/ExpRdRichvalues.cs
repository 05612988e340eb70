/*
 * Writes the rich value data document (rvData) from the workbook's rich-data values. Each value
 * becomes an rv element that names its structure by index in s, then an optional fb element, then
 * one v element per stored value string. The structure found through that index supplies each
 * key's value type, which decides whether a value gets xml:space="preserve".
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

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal;
using Aspose.Cells.DigitalSignatures.Core;
using Aspose.Cells.OpenDocument;
using Aspose.Cells.HtmlConverter.Drawing;
using Aspose.Cells.RichDatas;


namespace Aspose.Cells.OpenXML
{
    internal class ExpRdRichvalues : EntryWriter
    {
        private Aspose.Cells.RichDatas.RichDataSetting _richData;

        internal ExpRdRichvalues(DataExpWhole expWhole)
        {
            this._richData = expWhole.Workbook.Worksheets._RichData;
        }

        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("rvData");
            writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata");
            // count equals the number of rv elements that follow.
            writer.WriteInnerAttributeString("count", this._richData._Values.Count);
            foreach (RichValue value2 in this._richData._Values)
            {
                writer.WriteStartElement("rv");
                writer.WriteInnerAttributeString("s", value2.IndexOfStructure);
                // IndexOfStructure must be a valid index into Structures, because this lookup runs
                // for every value, not only for those with text keys.
                RichValueStructure structure = this._richData.Structures[value2.IndexOfStructure];
                // fb is written only when the array exists. Slot 0 becomes attribute t and slot 1
                // the element text, each only when it is non-null.
                if (value2.fb != null)
                {
                    string[] fb = value2.fb;
                    writer.WriteStartElement("fb");
                    if (fb[0] != null)
                    {
                        writer.WriteInnerAttributeString("t", fb[0]);
                    }
                    if (fb[1] != null)
                    {
                        writer.WriteString(fb[1]);
                    }
                    writer.WriteEndElement();
                }
                string[] readValues = value2.ReadValues;
                // Values are matched to keys by position, and values beyond the end of the key
                // list get a null key.
                for (int i = 0; i < readValues.Length; i++)
                {
                    string value = readValues[i];
                    writer.WriteStartElement("v");
                    RichValueKey key = null;
                    if (i < structure.Keys.Count)
                    {
                        key = structure.Keys[i];
                    }
                    // Text keys and values with no key are both checked for whitespace. Example:
                    // with 2 keys and 3 values, the third value has no key, so it is checked as
                    // text.
                    if (((key == null) || (key.ValueType == RichValueValueType.IsText)) && OpenXMLUtil.TextNeedSpaceAttr(value))
                    {
                        writer.WriteAttributeString("xml:space", null, "preserve");
                    }
                    writer.WriteString(value);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

}

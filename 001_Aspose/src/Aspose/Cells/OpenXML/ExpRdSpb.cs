/*
 * Writes the supporting property bags document from the workbook's rich data. It has two optional
 * sections, and each is written only when its collection is non-null. spbArrays holds one a
 * element per one-dimensional array, with the array's length in count. spbData holds one spb
 * element per value, with its structure index and one v element per value string. The value types
 * used for spbData come from the spb structure list, the same list the spbStructures document is
 * built from.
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
    internal class ExpRdSpb : EntryWriter
    {
        private Aspose.Cells.RichDatas.RichDataSetting _richData;

        internal ExpRdSpb(DataExpWhole expWhole)
        {
            this._richData = expWhole.Workbook.Worksheets._RichData;
        }

        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("supportingPropertyBags");
            writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata2");
            // A null collection leaves out the whole section, while an empty one writes it with
            // count="0".
            if (this._richData._SpbArrayDatas != null)
            {
                writer.WriteStartElement("spbArrays");
                writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(this._richData._SpbArrayDatas.Count));
                foreach (RichSimpleData[] datas in this._richData._SpbArrayDatas)
                {
                    writer.WriteStartElement("a");
                    // Here count is the array length, for example 4 for a four-element array.
                    writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(datas.Length));
                    foreach (RichSimpleData data in datas)
                    {
                        writer.WriteStartElement("v");
                        // Array items are never checked for whitespace preservation here. Only the
                        // decimal type leaves t out.
                        if (data.ValueType != RichValueValueType.IsDecimal)
                        {
                            writer.WriteInnerAttributeString("t", RichValueKey.ToValueTypeString(data.ValueType));
                        }
                        writer.WriteString(data.ReadValue);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (this._richData._SpbValues != null)
            {
                writer.WriteStartElement("spbData");
                writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(this._richData._SpbValues.Count));
                foreach (RichValue value2 in this._richData._SpbValues)
                {
                    writer.WriteStartElement("spb");
                    writer.WriteInnerAttributeString("s", value2.IndexOfStructure);
                    // This looks up _SpbStructures, not the ordinary structures, so
                    // IndexOfStructure must be valid for that list.
                    RichValueStructure structure = this._richData._SpbStructures[value2.IndexOfStructure];
                    for (int i = 0; i < value2.ReadValues.Length; i++)
                    {
                        string value = value2.ReadValues[i];
                        writer.WriteStartElement("v");
                        RichValueKey key = null;
                        // Values past the end of the key list get a null key and are then treated
                        // like text.
                        if (i < structure.Keys.Count)
                        {
                            key = structure.Keys[i];
                        }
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
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }

}

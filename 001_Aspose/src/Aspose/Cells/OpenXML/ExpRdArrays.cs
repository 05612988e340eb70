/*
 * Writes the workbook's rich-data arrayData document in the richdata2 namespace. The root's count
 * equals the number of two-dimensional arrays. Each array becomes one a element, and each of its
 * cells becomes one v element in row-major order. The constructor takes the array collection from
 * the workbook's rich-data settings, and Write walks that collection once.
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
using Aspose.Cells.GS.System;
using Aspose.Cells.GS.System.Xml;


namespace Aspose.Cells.OpenXML
{
    internal class ExpRdArrays : EntryWriter
    {
        private RichArrayDataCollection _arrayDatas;

        internal ExpRdArrays(DataExpWhole expWhole)
        {
            this._arrayDatas = expWhole.Workbook.Worksheets._RichData._arrayDatas;
        }

        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("arrayData");
            writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata2");
            writer.WriteInnerAttributeString("count", PalFormatter.IntToStr(this._arrayDatas.Count));
            foreach (RichSimpleData[,] datas in this._arrayDatas)
            {
                writer.WriteStartElement("a");
                // Rows come from dimension 0 and columns from dimension 1, each as upper bound
                // plus one. Example: a 3x1 array gives r=3, and because its column count is 1, no
                // c attribute is written.
                int num2 = PalArrayUtil.GetUpperBound(datas, 0) + 1;
                int num3 = PalArrayUtil.GetUpperBound(datas, 1) + 1;
                writer.WriteInnerAttributeString("r", PalFormatter.IntToStr(num2));
                if (num3 != 1)
                {
                    writer.WriteInnerAttributeString("c", PalFormatter.IntToStr(num3));
                }
                // Cells are emitted row by row. For a 2x2 array the order is [0,0], [0,1], [1,0],
                // [1,1].
                for (int i = 0; i < num2; i++)
                {
                    for (int j = 0; j < num3; j++)
                    {
                        writer.WriteStartElement("v");
                        RichSimpleData data = datas[i, j];
                        // Decimal is the value type left implicit; every other type writes its
                        // type string in t.
                        if (data.ValueType != RichValueValueType.IsDecimal)
                        {
                            writer.WriteInnerAttributeString("t", RichValueKey.ToValueTypeString(data.ValueType));
                        }
                        // Only text values are checked for xml:space, and the attribute is added
                        // only when the helper reports that the text's whitespace must be kept.
                        if ((data.ValueType == RichValueValueType.IsText) && OpenXMLUtil.TextNeedSpaceAttr(data.ReadValue))
                        {
                            writer.WriteAttributeString("xml:space", null, "preserve");
                        }
                        writer.WriteString(data.ReadValue);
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

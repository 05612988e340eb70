/*
 * Writes the rich style sheet part from the workbook's RichStyleSheet. The richStyleSheet root
 * holds dxfs, then richProperties, then richStyles. Style entries refer to dxfs by position
 * through dxfid and to properties by position through i. The lists are written in stored order, so
 * those indexes must match the stored positions.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.RichDatas;
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.OpenXML
{
    class ExpRichStyleSheet : EntryWriter
	{
        private RichStyleSheet _RichStyleSheet;
        internal ExpStyles _expStyles = null;

        /// <summary>
        /// Takes the RichStyleSheet from the workbook's rich data. The shared ExpStyles writes each
        /// dxf entry.
        /// </summary>
        internal ExpRichStyleSheet(DataExpWhole expWhole, ExpStyles expStyles)
        {
            _RichStyleSheet = expWhole.Workbook.Worksheets._RichData._RichStyleSheet;
            _expStyles = expStyles;
        }

        internal override void Write(XmlTextWriter writer)
		{
            writer.WriteStartDocument();
            writer.WriteStartElement("richStyleSheet");
            writer.WriteInnerAttributeString("xmlns", "http://schemas.microsoft.com/office/spreadsheetml/2017/richdata2");
            writer.WriteAttributeString("xmlns:mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            // mc:Ignorable marks the x prefix, which is declared next, as ignorable.
            writer.WriteAttributeString("mc:Ignorable", "x");
            writer.WriteAttributeString("xmlns:x", Ecma376SchemasConst.Main2006);
            WriteDxfs(writer);
            WriteRichProperties(writer);
            WriteRichStyles(writer);
            writer.WriteEndElement();

            writer.WriteEndDocument();
        }

        private void WriteDxfs(XmlTextWriter writer)
        {
            writer.WriteStartElement("dxfs");
            // count equals the number of dxf entries written in the loop below.
            writer.WriteAttributeString("count", PalFormatter.IntToStr(_RichStyleSheet._dxfs.Count));
            foreach (Style style in _RichStyleSheet._dxfs)
            {
                _expStyles.WriteRichDxf(writer, style);
            }
            writer.WriteEndElement();
        }

        private void WriteRichProperties(XmlTextWriter writer)
        {
            writer.WriteStartElement("richProperties");

            foreach (RichValueKey key in _RichStyleSheet._RichFormatProperties)
            {
                writer.WriteStartElement("rPr");
                writer.WriteAttributeString("n", key.Name);
                // t holds the key's value type as text from ToValueTypeString.
                writer.WriteInnerAttributeString("t", RichValueKey.ToValueTypeString(key.ValueType));
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); //richProperties
        }

        private void WriteRichStyles(XmlTextWriter writer)
        {
            writer.WriteStartElement("richStyles");

            foreach (RichStyle style in _RichStyleSheet._richStyles)
            {
                writer.WriteStartElement("rSty");
                // dxfid is left out when _dxfid is negative.
                if(style._dxfid > -1)
                    writer.WriteAttributeString("dxfid", PalFormatter.IntToStr(style._dxfid));

                foreach (RichFormatPropertyValue value in style._properties)
                {
                    writer.WriteStartElement("rpv");
                    writer.WriteAttributeString("i", PalFormatter.IntToStr(value.KeyIndex)); //index of key
                    // Values that TextNeedSpaceAttr flags keep their whitespace through
                    // xml:space="preserve".
                    if (OpenXMLUtil.TextNeedSpaceAttr(value.readValue))
                    {
                        writer.WriteAttributeString("xml:space", null, "preserve");
                    }
                    writer.WriteString(value.readValue);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement(); //rSty
            }

            writer.WriteEndElement(); //richStyles
        }
    }
}

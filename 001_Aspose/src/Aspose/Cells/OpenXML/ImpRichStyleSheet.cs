/*
 * Reads a rich-value style sheet into the RichStyleSheet of the given RichDataSetting. dxf entries
 * become Style objects, rPr entries become typed property keys, and rSty entries become rich
 * styles holding indexed property values. ReadNode recurses through the dxfs, richProperties and
 * richStyles containers and dispatches each leaf element, so all three lists fill in document
 * order and indices in the file refer to those positions.
 */
using Aspose.Cells.RichDatas;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    internal class ImpRichStyleSheet
    {
        DataImpWhole _impData;
        RichStyleSheet _richStyleSheet;

        internal ImpRichStyleSheet(DataImpWhole dataImpWhole, RichDataSetting richData)
        {
            this._impData = dataImpWhole;
            this._richStyleSheet = richData.RichStyleSheet;
        }

        internal void Read(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            ReadNode(rdr);
        }

        /// <summary>
        /// Used both for the root and for each container; an empty element is skipped whole.
        /// </summary>
        internal void ReadNode(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    switch (rdr.LocalName)
                    {
                        case "dxfs":
                        case "richProperties":
                        case "richStyles":
                            ReadNode(rdr);
                            break;
                        case "dxf":
                            ReadDxf(rdr);
                            break;
                        case "rPr":
                            ReadRichProperty(rdr);
                            break;
                        case "rSty":
                            ReadRichStye(rdr);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        void ReadRichProperty(XmlTextReader rdr)
        {
            string n = rdr.GetAttribute("n");
            string t = rdr.GetAttribute("t");
            RichValueKey rvk = new RichValueKey(n, RichValueKey.ToValueType(t));
            rdr.Skip();
            _richStyleSheet._RichFormatProperties.Add(rvk);

        }

        /// <summary>
        /// The dxf is parsed with the workbook's style reader, then turned into a Style through the
        /// conditional-format conversion.
        /// </summary>
        void ReadDxf(XmlTextReader rdr)
        {
            WorksheetCollection wsc = _impData.Workbook.Worksheets;
            DataDxf xf = ImpStyles.ReadOneDxf(wsc, rdr);
            Style style = new Style(wsc);
            ImpWorksheet.SetFormatConditionStyle(style, xf);
            _richStyleSheet._dxfs.Add(style);
        }

        void ReadRichStye(XmlTextReader rdr)
        {
            RichStyle style = new RichStyle();
            // dxfid defaults to -1 when absent; the style is added before its properties are read.
            int dxfId = rdr.GetAttributeIntValue("dxfid", null, -1);
            style._dxfid = dxfId;
            _richStyleSheet._richStyles.Add(style);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (rdr.MoveToNextElement())
                {
                    if (rdr.LocalName == "rpv")
                    {
                        RichFormatPropertyValue propertyValue = new RichFormatPropertyValue();
                        // i indexes _RichFormatProperties and defaults to -1; whitespace in the
                        // text is kept only when space="preserve".
                        var idx = rdr.GetAttributeIntValue("i", null, -1);
                        var space = rdr.GetAttribute("space");
                        rdr.Preserve = space == "preserve";
                        propertyValue.KeyIndex = idx;
                        propertyValue.readValue = rdr.ReadStringElement();
                        style._properties.Add(propertyValue);
                        rdr.Preserve = false;
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }

        }
    }
}

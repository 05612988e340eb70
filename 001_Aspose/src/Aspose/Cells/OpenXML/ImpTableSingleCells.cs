/*
 * Reads the singleXmlCells part of a worksheet and turns each singleXmlCell element into a
 * SingleXmlCell registered on the worksheet. Read checks the root and walks its children.
 * ReadSingleXmlCell creates and registers each cell, reads its attributes, and passes each
 * xmlCellPr child to ReadXmlCellProperty, which in turn fills the nested xmlPr column property.
 * Every loop relies on each branch moving the reader past the current element, either by Skip or
 * by a nested reader that ends with ReadEndElement; otherwise the loop would see the same node
 * again. Cell ids read along the way also raise the shared MaxTableId of the worksheet's Sheets
 * collection.
 */
namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// xml table single cell importing processor.
    /// </summary>
    internal class ImpTableSingleCells
    {
        /// <summary>
        /// common worksheet data.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataImpWorksheet mImpWorksheetData = null;
        /// <summary>
        /// Target worksheet, taken from the import data in the constructor; new cells are appended
        /// to its TableSingleCells, and its Sheets collection tracks the largest id.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Worksheet mWorksheet = null;
        /// <summary>
        /// construct.
        /// </summary>
        /// <param name="impWorksheetData">common import data.</param>
        internal ImpTableSingleCells(DataImpWorksheet impWorksheetData)
        {
            this.mImpWorksheetData = impWorksheetData;
            // impWorksheetData is dereferenced here, so it must not be null; its Worksheet is
            // cached for every later read.
            this.mWorksheet = impWorksheetData.Worksheet;
        }
        /// <summary>
        /// move to the first element and check that it is the root element.
        /// </summary>
        /// <param name="tr">xml reader.</param>
        private void DoPrepare(Aspose.Cells.Xml.XmlTextReader tr)
        {
            // MoveToContent steps over the declaration, whitespace and comments so the check sees
            // the real root; any other root name stops the import with InvalidData.
            tr.MoveToContent();
            if (tr.NodeType != Xml.XmlNodeType.Element || tr.LocalName != "singleXmlCells")
            {
                throw new CellsException(ExceptionType.InvalidData, "singleXmlCells root element error");
            }
        }

        /// <summary>
        /// 读取 XmlTable 的属性信息。
        /// </summary>
        /// <param name="rdr">xml读取器。</param>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadTableAttr(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            if (!rdr.HasAttributes)
            {
                return;
            }
            // Root attributes are stepped over without being stored; MoveToElement returns the
            // reader to the element so the caller's IsEmptyElement and Read act on it again.
            while (rdr.MoveToNextAttribute())
            {
            }
            rdr.MoveToElement();
        }

        /// <summary>
        /// 读取 SimpleXmlCell 元素。
        /// </summary>
        /// <param name="rdr">xml读取器。</param>
        internal void Read(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            DoPrepare(rdr);
            ReadTableAttr(rdr);
            // A self-closing root holds no cells: Skip moves past it and nothing is added.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            // Loops over the root's children until its end tag, skipping non-element nodes and any
            // element other than singleXmlCell; ReadEndElement then consumes the closing tag so
            // the caller continues after it.
            while (rdr.NodeType != Xml.XmlNodeType.EndElement)
            {
                rdr.MoveToContent();
                if (rdr.NodeType != Aspose.Cells.Xml.XmlNodeType.Element)
                {
                    rdr.Skip();
                    continue;
                }
                if (rdr.LocalName == "singleXmlCell")
                {
                    ReadSingleXmlCell(rdr);
                    continue;
                }
                rdr.Skip();
            }
            rdr.ReadEndElement();

        }

        /// <summary>
        /// 读取 SimpleXmlCell 元素。
        /// </summary>
        /// <param name="rdr">xml读取器。</param>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadSingleXmlCell(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // An empty singleXmlCell is dropped before any SingleXmlCell is created, so it never
            // reaches TableSingleCells.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            SingleXmlCell singleXmlCell = new SingleXmlCell(this.mWorksheet);
            // The cell is registered before its attributes and children are read, so it stays in
            // the collection even if later parsing throws.
            mWorksheet.TableSingleCells.Add(singleXmlCell);
            this.ReadSingleXmlCellAttr(rdr, singleXmlCell);
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (rdr.NodeType != Xml.XmlNodeType.EndElement)
            {
                rdr.MoveToContent();
                if (rdr.NodeType != Aspose.Cells.Xml.XmlNodeType.Element)
                {
                    rdr.Skip();
                    continue;
                }
                // Only xmlCellPr children are read; if several appear, each one replaces the
                // XmlCellProperty set by the one before.
                if (rdr.LocalName == "xmlCellPr")
                {
                    ReadXmlCellProperty(rdr, singleXmlCell);
                    continue;
                }
                rdr.Skip();
            }
            rdr.ReadEndElement();

        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadXmlCellProperty(Aspose.Cells.Xml.XmlTextReader rdr, SingleXmlCell singleXmlCell)
        {
            // A self-closing xmlCellPr leaves the cell's XmlCellProperty as it was, with no id or
            // unique name read.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            singleXmlCell.XmlCellProperty = new XmlCellProperty();
            ReadXmlCellPropertyAttr(rdr, singleXmlCell.XmlCellProperty);
            rdr.Read();
            while (rdr.NodeType != Xml.XmlNodeType.EndElement)
            {
                rdr.MoveToContent();
                if (rdr.NodeType != Aspose.Cells.Xml.XmlNodeType.Element)
                {
                    rdr.Skip();
                    continue;
                }
                // For xmlPr only the attributes are read, and Skip then moves past the whole
                // element including any children; a later xmlPr replaces the earlier property
                // object.
                if (rdr.LocalName == "xmlPr")
                {
                    XmlColumnProperty prop = new XmlColumnProperty();
                    singleXmlCell.XmlCellProperty.XmlProperty = prop;
                    if (rdr.HasAttributes)
                    {
                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "mapId":
                                    prop.MapId = rdr.GetIntValue(0);
                                    break;
                                case "xpath":
                                    prop.Path = rdr.GetStringValue();
                                    break;
                                case "xmlDataType":
                                    prop.DataType = EnumHelper.ToXmlDataType(rdr.Value0);
                                    break;
                            }
                        }
                        rdr.MoveToElement();
                    }
                    rdr.Skip();
                    continue;
                }
                rdr.Skip();
            }
            rdr.ReadEndElement();
        }
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadXmlCellPropertyAttr(Aspose.Cells.Xml.XmlTextReader rdr, XmlCellProperty xmlCellProperty)
        {
            if (!rdr.HasAttributes)
            {
                return;
            }
            while (rdr.MoveToNextAttribute())
            {
                if (rdr.LocalName == "id")
                {
                    xmlCellProperty.Id = rdr.GetIntValue(1);
                }
                else if (rdr.LocalName == "uniqueName")
                {
                    xmlCellProperty.UniqueName = rdr.GetStringValue();
                }
            }
            rdr.MoveToElement();
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadSingleXmlCellAttr(Aspose.Cells.Xml.XmlTextReader rdr, SingleXmlCell singleXmlCell)
        {
            if (!rdr.HasAttributes)
            {
                return;
            }
            while (rdr.MoveToNextAttribute())
            {
                if (rdr.LocalName == "id")
                {
                    // Each id also raises Sheets.MaxTableId when it is larger, so the shared
                    // counter ends at the largest id seen; for example, ids 3, 7 and 5 leave it at
                    // 7 if it started below 7.
                    singleXmlCell.SetInternalId(rdr.GetIntValue(1));
                    if (singleXmlCell.Id > mWorksheet.Sheets.MaxTableId)
                    {
                        mWorksheet.Sheets.MaxTableId = singleXmlCell.Id;
                    }
                }
                else if (rdr.LocalName == "r")
                {
                    // r holds the cell reference as text and is stored without being parsed.
                    singleXmlCell.RefName = rdr.GetStringValue();
                }
                else if (rdr.LocalName == "connectionId")
                {
                    singleXmlCell.ConnectionId = rdr.GetIntValue(1);
                }
            }
            rdr.MoveToElement();
        }
    }
}

/*
 * Serializes a worksheet's single XML cell mappings into a singleXmlCells XML part. Write opens
 * the document, sets the root namespace, and passes each cell through three nested writers. Each
 * writer opens its element, adds attributes, calls the next writer and then closes, so xmlPr sits
 * inside xmlCellPr, which sits inside singleXmlCell.
 */
using Aspose.Cells.Xml;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML;

internal class ExpTableSingleCells : EntryWriter
{
    /// <summary>
    /// DataExpWorksheet
    /// </summary>
    [CXXRawPointerMember]
    private DataExpWorksheet mDataExpWorksheet;

    /// <summary>
    /// Worksheet
    /// </summary>
    [CXXRawPointerMember]
    private Worksheet mWorksheet;

    /// <summary>
    /// Initialize ExpTableSingleCells
    /// </summary>
    internal ExpTableSingleCells(DataExpWorksheet dataExpWorksheet)
    {
        mDataExpWorksheet = dataExpWorksheet;
        // The worksheet is taken from the passed data object, so both fields refer to the same
        // sheet.
        mWorksheet = dataExpWorksheet.Worksheet;
    }

    /// <summary>
    /// Write the Data to file
    /// </summary>
    internal override void Write(XmlTextWriter writer)
    {
        writer.WriteStartDocument(true);
        writer.WriteStartElement("singleXmlCells");
        // The namespace URI comes from the export's shared schema helper. Because it is a default
        // namespace, every element written below inherits it.
        writer.WriteAttributeString("xmlns", mDataExpWorksheet.ExpData.SchemasHelper.SpreadsheetmlMain);

        // If the collection is empty, the root element is still written, but with no children.
        foreach (SingleXmlCell singleXmlCell in mWorksheet.TableSingleCells)
        {
            WriteSingeXmlCell(writer, singleXmlCell);
        }

        writer.WriteEndElement();
        writer.WriteEndDocument();
        writer.Flush();
    }

    /// <summary>
    /// Write SingleXmlCell
    /// </summary>
    private void WriteSingeXmlCell(XmlTextWriter writer, SingleXmlCell singleXmlCell)
    {
        writer.WriteStartElement("singleXmlCell");
        writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(singleXmlCell.Id));
        writer.WriteAttributeString("r", singleXmlCell.RefName);
        writer.WriteAttributeString("connectionId", OpenXMLUtil.CvtToString(singleXmlCell.ConnectionId));

        // This runs before WriteEndElement, so xmlCellPr becomes a child of this singleXmlCell.
        this.WriteXmlCellProperty(writer, singleXmlCell.XmlCellProperty);

        writer.WriteEndElement();
    }

    /// <summary>
    /// Write XmlCellProperty
    /// </summary>
    private void WriteXmlCellProperty(XmlTextWriter writer, XmlCellProperty xmlCellProperty)
    {
        writer.WriteStartElement("xmlCellPr");
        writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(xmlCellProperty.Id));

        // A null or empty unique name leaves the attribute out instead of writing uniqueName="".
        if (xmlCellProperty.UniqueName != null && xmlCellProperty.UniqueName.Length > 0)
        {
            writer.WriteAttributeString("uniqueName", xmlCellProperty.UniqueName);
        }

        this.WriteXmlProperty(writer, xmlCellProperty.XmlProperty);

        writer.WriteEndElement();
    }

    /// <summary>
    /// Write XmlColumnProperty
    /// </summary>
    private void WriteXmlProperty(XmlTextWriter writer, XmlColumnProperty xmlProperty)
    {
        writer.WriteStartElement("xmlPr");
        writer.WriteAttributeString("mapId", OpenXMLUtil.CvtToString(xmlProperty.MapId));
        writer.WriteAttributeString("xpath", xmlProperty.Path);
        // EnumHelper maps the data type enum value to its attribute text.
        writer.WriteAttributeString("xmlDataType", EnumHelper.ToStrXmlDataType(xmlProperty.DataType));

        writer.WriteEndElement();
    }
}

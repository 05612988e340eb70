/*
 * Writes a calculation chain part that holds exactly one c element, for a single formula cell on
 * sheet tabId.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directive

    using Aspose.Cells;
    using Aspose.Cells.Xml;
    using Aspose.Cells.Internal.Porting;

    #endregion Using Directive

    internal class CalcChainWriter : EntryWriter {
        int tabId;
        Aspose.Cells.FormulaModel.FormulaCell FC;
        [CXXRawPointerMember]
        private DataExpWhole expData;
        internal CalcChainWriter(int tabId, Aspose.Cells.FormulaModel.FormulaCell fc, DataExpWhole expData) {
            this.tabId = tabId;
            this.FC = fc;
            this.expData = expData;
        }

        internal override void Write(XmlTextWriter writer) {
            writer.WriteStartDocument();
            // The calcChain root is opened and closed with raw text rather than WriteStartElement.
            // The writer therefore tracks only the c element.
            writer.WriteRaw("<calcChain xmlns=\"" + expData.SchemasHelper.SpreadsheetmlMain + "\">");
            writer.WriteStartElement("c");
            writer.WriteAttributeString("r", Aspose.Cells.CellsHelper.CellIndexToName(FC.CellRow, FC.CellColumn));
            writer.WriteAttributeString("i", OpenXMLUtil.CvtToString(tabId));

            // The l attribute is always "1". The a attribute is added only for a cell inside an
            // array formula.
            writer.WriteAttributeString("l", "1");
            if (FC.IsInArrayFormula)//数组公式
                writer.WriteAttributeString("a", "1");

            writer.WriteEndElement();
            writer.WriteRaw("</calcChain>");
            writer.WriteEndDocument();
        }
    }
}

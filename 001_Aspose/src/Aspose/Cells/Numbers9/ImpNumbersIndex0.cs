/*
 * Walks the XML index of a Numbers document and adds one worksheet per tabular-model element. Read
 * descends recursively into container elements. A workspace element records its name for the
 * tables after it. Each tabular-model creates a sheet and registers its id in the shared
 * NumbersData maps used to rewrite formulas.
 */
using Aspose.Cells.Xml;

namespace Aspose.Cells.Numbers9
{
    internal class ImpNumbersIndex0
    {
        private NumbersData _numbersData = null;
        private string _workspaceName = null;

        internal ImpNumbersIndex0(NumbersData numbersData)
        {
            _numbersData = numbersData;
        }

        internal void Read(Aspose.Cells.Xml.XmlTextReader rdr)
        {
            // An empty element has no children, so it is skipped and the call returns.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            // Steps from the start tag to its first child; if nothing follows, the call ends.
            if (!rdr.Read())
                return;

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "document":
                    case "workspace-array":
                    case "page-info":
                    case "layers":
                    case "layer":
                    case "drawables":
                    case "tabular-info":
                        Read(rdr);
                        break;
                    case "tabular-model":
                        ReadTabularModel(rdr);
                        break;
                    case "workspace":
                        ReadWorkspace(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        private void ReadWorkspace(XmlTextReader rdr)
        {
            // The name stays in the field after this workspace ends, so later tables reuse it
            // until another workspace replaces it.
            _workspaceName = rdr.GetAttribute("workspace-name", null);
            Read(rdr);
        }

        private void ReadTabularModel(XmlTextReader rdr)
        {
            string sheetLocalName = rdr.GetAttribute("name", null);
            string sheetKey = rdr.GetAttribute("id", null);
            string sheetName = _workspaceName + " " + sheetLocalName;
            // A null workspace name joins as empty text. Names of 32 characters or more are cut to
            // 28 and given "...", so 40 characters become 31, within the 31-character sheet name
            // limit.
            if (sheetName.Length >= 32)
            {
                sheetName = sheetName.Substring(0, 28) + "...";
            }
            Worksheet sheet = _numbersData.Workbook.Worksheets.Add(sheetName);
            
            // Hashtable.Add throws on a repeated id, so each tabular-model id must be unique.
            _numbersData.SheetsMap.Add(sheetKey, sheet.Index);
            // Maps the id prefix to a quoted sheet reference, so "SFTGlobalID_k :: " becomes
            // "'Sheet Name'!".
            _numbersData.FormulaSheetMap.Add("SFTGlobalID_" + sheetKey + " :: ", "'" + sheet.Name + "'!");
            _numbersData.ChartFormulaSheetMap.Add("__CHART(SFTGlobalID_" + sheetKey + "::", "'" + sheet.Name + "'!");

            rdr.Skip();
        }
    }
}

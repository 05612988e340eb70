/*
 * Reads workbook and sheet entries from an XML token stream into the workbook held by
 * WorkbookContext. ReadSheets walks child elements, recursing into a fixed set of container names,
 * and hands workbook elements to ReadWorkbook, which stores the name attribute before recursing,
 * and sheetProtect elements to ReadSheet. ReadSheet adds one worksheet per such element, named
 * from the stored workbook name and the sheet's name, and records its sheetId in three lookup
 * tables on the context, so a workbook element must come before its sheets for the name to be set.
 */
using System;
using System.Linq;
using Aspose.Cells;

sealed class SheetReader
{
    WorkbookContext context;

    string workbookName;

    internal SheetReader(WorkbookContext context)
    {
        this.context = context;
    }

    internal void ReadSheets(XmlTokenReader reader)
    {
        // An empty element has no children, so it is skipped and the walk returns at once.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        if (!reader.Read())
        {
            return;
        }
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string text = reader.GetQualifiedName();
            if (text == "sst" || text == "dimension" || text == "protection" || text == "rPh" || text == "AlternateContent"
                || text == StringTable.xjd(-301318991) || text == StringTable.xjd(-301253608))
            {
                this.ReadSheets(reader);
            }
            else if (text == "sheetProtect")
            {
                this.ReadSheet(reader);
            }
            else if (text == "workbook")
            {
                this.ReadWorkbook(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadWorkbook(XmlTokenReader reader)
    {
        this.workbookName = reader.GetAttributeValue("name", null);
        this.ReadSheets(reader);
    }

    /// <summary>
    /// 读取sheetName。
    /// </summary>
    private void ReadSheet(XmlTokenReader reader)
    {
        string sheetName = reader.GetAttributeValue("name", null);
        string sheetId = reader.GetAttributeValue("sheetId", null);

        // Joins workbook and sheet name; results of 32 or more characters are cut to 28 plus three
        // dots, 31 in total.
        string fullName = this.workbookName + "(" + sheetName;
        if (fullName.Length >= 32)
        {
            fullName = fullName.Substring(0, 28) + "...";
        }
        Worksheet worksheet = this.context.afzb.Worksheets.Add(fullName);
        // sheetId keys both the index map and the relationship paths built below, with the
        // worksheet's final Name used in the target path.
        this.context.afza.Add(sheetId, worksheet.Index);
        this.context.afzi.Add("rId" + sheetId + "/worksheets/sheet.xml", "xl/worksheets/" + worksheet.Name + ".xml");
        this.context.afzj.Add("rId" + sheetId + "/slicerCaches/", "xl/worksheets/" + worksheet.Name + ".xml");
        reader.SkipElementContent();
    }
}

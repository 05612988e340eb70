/*
 * Turns a list of vCard contacts into a one-sheet spreadsheet and writes it to the caller's stream
 * as XLSX or as PDF. Both save methods build the workbook through ToWorkbook and dispose it once
 * it is saved.
 */
using System.Collections.Generic;

internal static class ContactExporter
{
    public static void SaveContactsXlsx(System.IO.Stream stream, List<Aspose.Email.PersonalInfo.VCard.VCardContact> list)
    {
        using (Aspose.Cells.Workbook workbook = ToWorkbook(list))
        {
            workbook.Save(stream, Aspose.Cells.SaveFormat.Xlsx);
        }
    }

    public static void SaveContactsPdf(System.IO.Stream stream, List<Aspose.Email.PersonalInfo.VCard.VCardContact> list)
    {
        using (Aspose.Cells.Workbook workbook = ToWorkbook(list))
        {
            var options = new Aspose.Cells.PdfSaveOptions();
            // Fits all columns of the sheet onto one PDF page width, so wide rows are not split
            // across pages.
            options.AllColumnsInOnePagePerSheet = true;
            workbook.Save(stream, options);
        }
    }

    private static Aspose.Cells.Workbook ToWorkbook(List<Aspose.Email.PersonalInfo.VCard.VCardContact> list)
    {
        Aspose.Cells.Workbook workbook = DocumentLoader2.CreateSpreadsheet();
        Aspose.Cells.Worksheet sheet = workbook.Worksheets[0];

        List<VCardContactInfo> items = VCardContactInfo.FromVCards(list);
        // Imports the rows starting at row index 1, one row per contact, with no property-name
        // header, which leaves the first row free for the labels written below.
        sheet.Cells.ImportCustomObjects(items, null, false, 1, 0, list.Count, true, "yyy-mm-dd", false);

        sheet.Cells["A1"].PutValue("Note");
        sheet.Cells["B1"].PutValue("Title");
        sheet.Cells["C1"].PutValue("Name");
        sheet.Cells["D1"].PutValue("Gender");
        sheet.Cells["E1"].PutValue("Birthday");
        sheet.Cells["F1"].PutValue("Nickname");
        sheet.Cells["G1"].PutValue("Nationality");
        sheet.Cells["q1"].PutValue("IsPhotoExternalReference");

        // Runs after the header labels are in place, so the column widths also allow for the
        // header text.
        sheet.AutoFitColumns();

        return workbook;
    }
}

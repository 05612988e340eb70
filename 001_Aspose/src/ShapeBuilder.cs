/*
 * Reads an XML element through XmlTokenReader to set page scales, create worksheets and optionally
 * build a TextBox. Scales start from the default 12192000 by 6858000 EMU converted to inches,
 * which is 13.333 by 7.5. A size child element replaces them. Each matching child inside the slide
 * list adds one worksheet sized from the current scales. A third kind of child becomes a TextBox
 * holding that element's raw XML.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ShapeBuilder
{
    private WorkbookLoadContext context;

    internal ShapeBuilder(WorkbookLoadContext context)
    {
        this.context = context;
    }

    internal Shape BuildShape(XmlTokenReader reader, bool flag)
    {
        // Defaults are set first, and LoadSlides reads Scales as each sheet is created, so only a
        // size element that appears before the slide list affects those sheets.
        this.context.Scales = new double[]
        {
            UnitConverter3.EmuToPoints(12192000) / 72.0,
            UnitConverter3.EmuToPoints(6858000) / 72.0
        };
        this.PrepareReader(reader);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        Shape result = null;
        reader.Read();
        // Each child start element is handled in turn. When several TextBox elements appear, the
        // last one is returned.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-300968424))
            {
                this.LoadSlides(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-300968439))
            {
                // Missing attributes fall back to the same default dimensions used above.
                int width = reader.GetAttributeInt(StringTable.xjd(-301136309), null, 12192000);
                int height = reader.GetAttributeInt(StringTable.xjd(-301408356), null, 6858000);
                this.context.Scales = new double[]
                {
                    UnitConverter3.EmuToPoints(width) / 72.0,
                    UnitConverter3.EmuToPoints(height) / 72.0
                };
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-300968443))
            {
                // The text box is attached to the first worksheet's shapes, so the workbook needs
                // at least one worksheet.
                TextBox textBox = new TextBox(this.context.SourceWorkbook.Worksheets[0].Shapes);
                textBox.cehm.ceqw().bqub = reader.ToXmlString();
                result = textBox;
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return result;
    }

    private void LoadSlides(XmlTokenReader reader)
    {
        WorksheetCollection worksheets = this.context.SourceWorkbook.Worksheets;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        WorkbookInvoker.RunScript(this.context.SourceWorkbook);
        reader.Read();
        // Page numbers start at 1 and increase only for matching children.
        int pageIndex = 1;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-300968338))
            {
                reader.GetAttributeValueByName(StringTable.xjd(-301379500), null);
                string target = reader.GetAttributeValueByName(StringTable.xjd(-301379500), StringTable.xjd(-301432573));
                Worksheet worksheet = worksheets[worksheets.Add()];
                // Each sheet gets a custom paper size from the current scales and is set to fit on
                // one page wide and tall.
                worksheet.PageSetup.CustomPaperSize(this.context.Scales[0], this.context.Scales[1]);
                worksheet.PageSetup.IsPercentScale = false;
                worksheet.PageSetup.FitToPagesTall = 1;
                worksheet.PageSetup.FitToPagesWide = 1;
                this.context.AddWorksheet(worksheet, pageIndex++, null, target);
            }
            // The rest of each child is skipped whether it matched or not, so the loop moves on to
            // the next sibling.
            reader.SkipElementContent();
        }
    }

    private void PrepareReader(XmlTokenReader reader)
    {
        reader.SetTextMode(default(ReaderFlag));
        // The text mode is set and the reader moves to content so that BuildShape inspects the
        // element itself.
        reader.MoveToContent();
    }
}

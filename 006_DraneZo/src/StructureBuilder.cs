/*
 * VisitDocument opens the visitor, walks every unit of every section in order, and closes it;
 * VisitUnit sends each unit to exactly one visitor call. Anchored units end a section with their
 * margins. Units with a pending update become one paragraph, built from the first marker of the
 * first voice's band. All others become tables. Each table has a row per voice, a cell per
 * unpinned cell, a paragraph per marker and a text segment per visible line item. A header item
 * replaces its paragraph with an image.
 */
using System;
using System.Linq;
using System.Text;

using DraneZo;
using DraneZo.Text;
using System.IO;

/// <summary>
/// Turns recognized page units into DraneZo elements and hands each one to the visitor. The only
/// state it keeps is the visitor.
/// </summary>
internal sealed class StructureBuilder
{
    private readonly global::DraneZo.Flow.StructureRecognitionVisitor visitor;

    internal StructureBuilder(
        global::DraneZo.Flow.StructureRecognitionVisitor visitor)
    {
        this.visitor = visitor;
    }

    private Table BuildTable(
        Staff staff)
    {
        Table result = new Table();
        int i;
        for (i = 0; i < staff.Voices.Count; i++)
        {
            result.Rows.Add(BuildRow((BindingInfo)staff.Voices.ItemAt(i)));
        }
        int j;
        global::System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
        double num = 0.0;
        for (j = 0; j < staff.Points.Count; j++)
        {
            // Math.Round uses banker's rounding by default, so 12.5 becomes 12 and 13.5 becomes
            // 14.
            double num2 = global::System.Math.Round(((BoundingBox5)staff.Points.ItemAt(j)).Height);
            stringBuilder.Append(num2.ToString() + StringTable5.Lookup(-844756260));
            num += num2;
        }
        // With no points the string stays empty, so neither column widths nor auto-fit are set.
        if (!string.IsNullOrEmpty(stringBuilder.ToString()))
        {
            double num3 = staff.Layout.Page.Size.GetWidth();
            // When the widths sum to more than the page width plus 10, the table switches to
            // auto-fit and ColumnWidths stays unset. For example, heights 300.4 and 320.6 round to
            // 300 and 321, which sum to 621 and pass 610 on a 600-wide page.
            if (num > num3 + 10.0)
            {
                result.ColumnAdjustment = ColumnAdjustment.AutoFitToWindow;
                return result;
            }
            result.ColumnWidths = stringBuilder.ToString();
        }
        return result;
    }

    private Row BuildRow(
        BindingInfo binding)
    {
        Row row = new Row();
        for (int i = 0; i < binding.Cells.Count; i++)
        {
            PriceBand unitCell = (PriceBand)binding.Cells.ItemAt(i);
            // Pinned cells are skipped, so a row can hold fewer cells than its binding.
            if (!unitCell.IsPinned)
            {
                row.Cells.Add(BuildCell(unitCell));
            }
        }
        return row;
    }

    private Cell BuildCell(
        PriceBand tableCell)
    {
        Cell cell = new Cell();
        cell.Border = TableConverter.BuildBorderInfo(tableCell);
        for (int num = 0; num < tableCell.Markers.Count; num++)
        {
            ExtentGroup unitParagraph = (ExtentGroup)tableCell.Markers.ItemAt(num);
            BaseParagraph obj = BuildParagraph(unitParagraph);
            cell.Paragraphs.Add(obj);
        }
        // ColSpan comes from the cell's level; a null Source gives a white background without
        // calling ToColor.
        cell.ColSpan = tableCell.GetLevel();
        cell.Alignment = ToHorizontalAlignment(tableCell.StartKind);
        cell.VerticalAlignment = ToVerticalAlignment(tableCell.EndKind);
        cell.BackgroundColor = tableCell.Source != null ? ToColor(tableCell.Source) : DraneZo.Color.White;
        return cell;
    }

    private BaseParagraph BuildParagraph(
        ExtentGroup paragraph)
    {
        DraneZo.Text.TextFragment textFragment = new DraneZo.Text.TextFragment();
        for (int i = 0; i < paragraph.Children.Count; i++)
        {
            Block unitLine = (Block)paragraph.Children.ItemAt(i);
            // The separator segment goes only between lines, never before the first one.
            if (i != 0)
            {
                textFragment.Segments.Add(new TextSegment(StringTable5.Lookup(-844756260)));
            }
            for (int j = 0; j < unitLine.Items.Count; j++)
            {
                SegmentNode baseUnit = (SegmentNode)unitLine.Items.ItemAt(j);
                if (baseUnit.IsHeader)
                {
                    // A header item ends the paragraph at once: the image is returned, and both
                    // the text gathered so far and the rest of the paragraph are dropped, with no
                    // alignment or margin applied.
                    return BuildImage(baseUnit.Owner);
                }
                // Suppressed, selected or capped items produce no segment.
                if (!baseUnit.IsSuppressed && !baseUnit.IsSelected && !baseUnit.IsCapped)
                {
                    DraneZo.Text.TextSegment append = BuildSegment(baseUnit);
                    textFragment.Segments.Add(append);
                }
            }
        }
        textFragment.HorizontalAlignment = ToHorizontalAlignment(paragraph.Info.StartKind);
        textFragment.VerticalAlignment = ToVerticalAlignment(paragraph.Info.EndKind);
        textFragment.Margin = new MarginInfo();
        // Top, bottom and left margins come from Weight, Offset and Minimum2; the right margin
        // keeps the default of a new MarginInfo.
        textFragment.Margin.Top = paragraph.Weight;
        textFragment.Margin.Bottom = paragraph.Offset;
        textFragment.Margin.Left = paragraph.Minimum2;
        return textFragment;
    }

    private DraneZo.Image BuildImage(
        ChangeEvent imageUnitObject)
    {
        var image = new DraneZo.Image();
        // Size comes from edge differences, so Top 700 and Bottom 500 give a height of 200.
        image.FixHeight = imageUnitObject.Top - imageUnitObject.Bottom;
        image.FixWidth = imageUnitObject.Right - imageUnitObject.Left;
        image.File = imageUnitObject.FilePath;
        // The stream's capacity is preset to the byte count, and the bytes are then copied one at
        // a time through GetByte.
        var newImageStream = new global::System.IO.MemoryStream(imageUnitObject.GetLength());
        for (int i = 0; i < imageUnitObject.GetLength(); i++)
        {
            newImageStream.WriteByte((byte)imageUnitObject.GetByte(i));
        }
        image.ImageStream = newImageStream;
        return image;
    }

    private TextSegment BuildSegment(
        SegmentNode textUnit)
    {
        DraneZo.Text.TextSegment segment = new DraneZo.Text.TextSegment(textUnit.GetText());
        segment.TextState.FontSize = (float)textUnit.GetValueAsDouble();
        segment.TextState.Underline = FlagTests.IsUnderlined(textUnit.GetValueAsInt());
        segment.TextState.ForegroundColor = ToColor(textUnit.GetValueAsRange());
        segment.TextState.Superscript = textUnit.GetValueIsTrue();
        segment.TextState.Subscript = textUnit.GetFlagIsSet();
        try
        {
            // A font lookup that throws is ignored, which leaves the default font while the text
            // settings made above still apply.
            segment.TextState.Font = DraneZo.Text.FontRepository.FindFont(textUnit.FontName);
        }
        catch (Exception)
        {

        }
        return segment;
    }

    private DraneZo.Color ToColor(
        ColorSpec color)
    {
        // A table string is prefixed to the converted text before it is parsed.
        return DraneZo.Color.Parse(StringTable5.Lookup(-844751025) + color.GetConvertedText());
    }

    private HorizontalAlignment ToHorizontalAlignment(
        Alignment6 horizontalAlignmentMode)
    {
        // Any mode other than Center or Right maps to Left.
        if (horizontalAlignmentMode == Alignment6.Center)
        {
            return DraneZo.HorizontalAlignment.Center;
        }
        else if (horizontalAlignmentMode == Alignment6.Right)
        {
            return DraneZo.HorizontalAlignment.Right;
        }
        else
        // default value
        {
            return DraneZo.HorizontalAlignment.Left;
        }
    }

    private VerticalAlignment ToVerticalAlignment(
        Alignment6 verticalAlignmentMode)
    {
        // Any mode other than Center or Bottom maps to Top.
        if (verticalAlignmentMode == Alignment6.Center)
        {
            return DraneZo.VerticalAlignment.Center;
        }
        else if (verticalAlignmentMode == Alignment6.Bottom)
        {
            return DraneZo.VerticalAlignment.Bottom;
        }
        else
        // default value
        {
            return DraneZo.VerticalAlignment.Top;
        }
    }

    private static MarginInfo ToMarginInfo(
        Dimensions3 margin)
    {
        // Arguments go in as left, bottom, right, top, and this order must match the MarginInfo
        // constructor.
        return new MarginInfo(
            margin.GetLeft(),
            margin.GetBottom(),
            margin.GetRight(),
            margin.GetTop());
    }

    private void VisitUnit(
        Staff staff)
    {
        // An anchor takes precedence over a pending update, and each branch returns, so each unit
        // gets one visitor call.
        if (staff.HasAnchor())
        {
            visitor.VisitSectionEnd(ToMarginInfo(staff.Margins));
            return;
        }
        if (staff.PendingUpdate)
        {
            BaseParagraph paragraph = BuildParagraph(
                staff.FirstVoice().GetBand().GetFirstMarker());
            visitor.VisitParagraph(paragraph);
            return;
        }
        visitor.VisitTable(BuildTable(staff));
    }

    internal void VisitDocument(
        ExcelPageWriter writer)
    {
        DebugFlags topPage = writer.GetWorkbook();
        visitor.StartDocument();
        for (int i = 0; i < topPage.Body.Sections.Count; i++)
        {
            LayoutSegment sectionUnitObject = (LayoutSegment)topPage.Body.Sections.ItemAt(i);
            for (int j = 0; j < sectionUnitObject.Units.Count; j++)
            {
                VisitUnit((Staff)sectionUnitObject.Units.ItemAt(j));
            }
        }
        visitor.EndDocument();
    }
}

/*
 * Writes one drawing XML part for a sheet whose shapes are pictures. The part opens with a fixed
 * header, a layout element and a shared shape-type definition holding twelve formula entries and a
 * lock element. It then writes one shape element per picture, carrying position style, image
 * reference, crop and contrast settings, gray and bi-level flags and the picture's own lock. Every
 * element and attribute name is taken from StringTable. The SheetSaveWriter supplies the sheet,
 * the book and the image map, while shapeIndex numbers the pictures in the order they are written.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class DrawingXmlWriter : PartWriterBase
{
    /// <summary>
    /// Source of the sheet, the workbook and the ImageMap lookup used while writing pictures.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private SheetSaveWriter ValueMapper;
    /// <summary>
    /// Next number placed into a picture's style. It starts at 1 and advances on every GetStyle
    /// call, so numbering runs across one writer instance only.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int shapeIndex = 1;

    internal DrawingXmlWriter(SheetSaveWriter saveWriter)
    {
        ValueMapper = saveWriter;
    }

    internal override void WriteTo(XmlStreamWriter writer)
    {
        // The header, layout and shape type are written first, even when the sheet has no
        // pictures.
        DrawingControlWriter.WriteHeaderDefaults(writer);
        WriteShapeLayout(writer);
        WriteShapeType(writer);

        var shapes = ValueMapper.Sheet.cjaf().cgez();
        // The book's cisg object is consulted before the loop and after each picture. When aocx()
        // or aocy(5) returns true, the method returns at once, skipping the remaining writes
        // including the closing element and Flush.
        var monitor = ValueMapper.Book.cisg;
        if (monitor.aocx())
            return;

        for (int i = 0; i < shapes.Count; i++)
        {
            // Every entry from cgez() is cast to Picture, so any other shape type there throws
            // InvalidCastException.
            var picture = (Picture)shapes[i];
            WritePicture(writer, picture);
            if (monitor.aocy(5))
                return;
        }
        writer.WriteFullEndElement();
        writer.Flush();
    }

    [BoolFlag(true)]
    private void WriteShapeLayout(XmlStreamWriter writer)
    {
        // Two nested elements, each carrying the same namespaced attribute and value; the inner
        // one also carries one plain attribute.
        writer.WriteStartElement(StringTable.xjd(-301133232), null);
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301133244), null, StringTable.xjd(-301428989));
        writer.WriteStartElement(StringTable.xjd(-301132880), null);
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301133244), null, StringTable.xjd(-301428989));
        writer.WriteEscapedAttribute(StringTable.xjd(-301356396), StringTable.xjd(-301362082));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    [BoolFlag(true)]
    private void WriteShapeType(XmlStreamWriter writer)
    {
        // The shape type contains, in order: attributes, one child element, the formula list, a
        // second child, and a lock element written with isTemplate true.
        writer.WriteStartElement(StringTable.xjd(-301132894), null);
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301132912));
        writer.WriteEscapedAttribute(StringTable.xjd(-301132915), StringTable.xjd(-301132803));
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301132829), null, StringTable.xjd(-301132833));
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301132842), null, StringTable.xjd(-301371552));
        writer.WriteEscapedAttribute(StringTable.xjd(-301288942), StringTable.xjd(-301132993));
        writer.WriteEscapedAttribute(StringTable.xjd(-301133030), StringTable.xjd(-301285976));
        writer.WriteEscapedAttribute(StringTable.xjd(-301133035), StringTable.xjd(-301285976));
        writer.WriteStartElement(StringTable.xjd(-301133049), null);
        writer.WriteEscapedAttribute(StringTable.xjd(-301132944), StringTable.xjd(-301132960));
        writer.WriteFullEndElement();
        WriteFormulas(writer);
        writer.WriteStartElement(StringTable.xjd(-301132964), null);
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301132977), null, StringTable.xjd(-301285976));
        writer.WriteEscapedAttribute(StringTable.xjd(-301133645), StringTable.xjd(-301371552));
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301133659), null, StringTable.xjd(-301286114));
        writer.WriteFullEndElement();
        WriteLock(writer, true, true);
        writer.WriteFullEndElement();
    }

    [BoolFlag(true)]
    private void WriteLock(XmlStreamWriter writer, bool isTemplate, bool lockAspectRatio)
    {
        // With isTemplate true, only the -301133692 attribute is written and lockAspectRatio is
        // ignored. Otherwise the -301133590 attribute is always written, and the -301133692
        // attribute is added with a different value only when lockAspectRatio is false.
        writer.WriteStartElement(StringTable.xjd(-301133687), null);
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301133244), null, StringTable.xjd(-301428989));
        if (isTemplate)
            writer.WriteEscapedAttribute(StringTable.xjd(-301133692), StringTable.xjd(-301371552));
        else
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301133590), StringTable.xjd(-301371552));
            if (!lockAspectRatio)
                writer.WriteEscapedAttribute(StringTable.xjd(-301133692), StringTable.xjd(-301285976));
        }

        writer.WriteFullEndElement();
    }

    private void WriteFormulas(XmlStreamWriter writer)
    {
        // Writes twelve formula entries in a fixed order inside a single element.
        writer.WriteStartElement(StringTable.xjd(-301133605), null);
        WriteFormula(writer, StringTable.xjd(-301133622));
        WriteFormula(writer, StringTable.xjd(-301133778));
        WriteFormula(writer, StringTable.xjd(-301133795));
        WriteFormula(writer, StringTable.xjd(-301133812));
        WriteFormula(writer, StringTable.xjd(-301133710));
        WriteFormula(writer, StringTable.xjd(-301133741));
        WriteFormula(writer, StringTable.xjd(-301133389));
        WriteFormula(writer, StringTable.xjd(-301133406));
        WriteFormula(writer, StringTable.xjd(-301133424));
        WriteFormula(writer, StringTable.xjd(-301133327));
        WriteFormula(writer, StringTable.xjd(-301133340));
        WriteFormula(writer, StringTable.xjd(-301133372));
        writer.WriteFullEndElement();
    }

    [BoolFlag(true)]
    private void WriteFormula(XmlStreamWriter writer, string equation)
    {
        writer.WriteStartElement(StringTable.xjd(-301133522), null);
        writer.WriteEscapedAttribute(StringTable.xjd(-301133532), equation);
        writer.WriteFullEndElement();
    }

    private void WritePicture(XmlStreamWriter writer, Picture picture)
    {
        // Each picture becomes one element with its name, a fixed attribute and the text from
        // GetStyle, which also advances shapeIndex. An extra attribute is added only when
        // RelativeToOriginalPictureSize is false.
        writer.WriteStartElement(StringTable.xjd(-301133550), null);
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), picture.Name);
        writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301100573));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208447), GetStyle(picture));

        if (!picture.RelativeToOriginalPictureSize)
            writer.WriteEscapedAttribute(StringTable.xjd(-301132842), StringTable.xjd(-301285976));
        writer.WriteStartElement(StringTable.xjd(-301133556), null);
        // The image reference is looked up in ImageMap.aqld by picture.cedq() and cast to string
        // before being written as a namespaced attribute.
        var s = (string) ValueMapper.ImageMap.aqld[picture.cedq()];
        writer.WriteAttributeWithNamespace(StringTable.xjd(-301133454), null, s);
        // Each crop is written only when nonzero, as the crop value times 65536 followed by a
        // fixed StringTable suffix. For example, a TopCrop of 0.25 gives 16384 plus the suffix.
        if (picture.FormatPicture.TopCrop != 0d)
            writer.WriteEscapedAttribute(StringTable.xjd(-301133460), NumberFormatter.FormatDoubleInvariant(picture.FormatPicture.TopCrop * 65536d) + StringTable.xjd(-301285976));
        if (picture.FormatPicture.BottomCrop != 0d)
            writer.WriteEscapedAttribute(StringTable.xjd(-301133474), NumberFormatter.FormatDoubleInvariant(picture.FormatPicture.BottomCrop * 65536d) + StringTable.xjd(-301285976));
        if (picture.FormatPicture.LeftCrop != 0d)
            writer.WriteEscapedAttribute(StringTable.xjd(-301133491), NumberFormatter.FormatDoubleInvariant(picture.FormatPicture.LeftCrop * 65536d) + StringTable.xjd(-301285976));
        if (picture.FormatPicture.RightCrop != 0d)
            writer.WriteEscapedAttribute(StringTable.xjd(-301132098), NumberFormatter.FormatDoubleInvariant(picture.FormatPicture.RightCrop * 65536d) + StringTable.xjd(-301285976));
        // Contrast is written only when cdzj() differs from 65536. If Contrast/100 is at most 0.5,
        // the value is doubled and passed to FormatDoubleDigits with 2; Contrast 20 gives 0.4.
        // Above 0.5, cdzj()/2 is written as an integer plus the suffix.
        if (picture.FormatPicture.cdzj() != 65536)
        {
            double num = picture.FormatPicture.Contrast / 100d;
            if (num <= 0.5)
                writer.WriteEscapedAttribute(StringTable.xjd(-301132114), NumberFormatter.FormatDoubleDigits(num * 2d, 2));
            else
                writer.WriteEscapedAttribute(StringTable.xjd(-301132114), NumberFormatter.FormatInt(picture.FormatPicture.cdzj() / 2) + StringTable.xjd(-301285976));
        }
        // The cdzk() value goes through PictureFormatSettings.UnscaleValue and is written with two
        // digits only when the result is nonzero.
        double num2 = PictureFormatSettings.UnscaleValue(picture.FormatPicture.cdzk());

        if (num2 != 0d)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301132133), NumberFormatter.FormatDoubleDigits(num2, 2));
        }

        if (picture.FormatPicture.IsGray)
            writer.WriteEscapedAttribute(StringTable.xjd(-301132150), StringTable.xjd(-301371552));
        if (picture.FormatPicture.IsBiLevel)
            writer.WriteEscapedAttribute(StringTable.xjd(-301132038), StringTable.xjd(-301371552));
        writer.WriteFullEndElement();
        // This lock element uses isTemplate false, so the picture's IsLockAspectRatio decides
        // whether the second attribute appears.
        WriteLock(writer, false, picture.IsLockAspectRatio);
        writer.WriteFullEndElement();
    }

    private string GetStyle(Shape shape)
    {
        // Interleaves StringTable pieces with several values. Left and top are converted by
        // EmuToPixelsInt at CellsHelper.DPI, WidthPt and HeightPt are in invariant format, and the
        // current shapeIndex is appended.
        var result =
           StringTable.xjd(-301132044)
            + NumberFormatter.FormatIntOrEmpty(UnitConverter3.EmuToPixelsInt(shape.LeftToCorner, Aspose.Cells.CellsHelper.DPI))
            + StringTable.xjd(-301132081)
            + NumberFormatter.FormatIntOrEmpty(UnitConverter3.EmuToPixelsInt(shape.TopToCorner, Aspose.Cells.CellsHelper.DPI))
            + StringTable.xjd(-301259262)
            + NumberFormatter.FormatDoubleInvariant(shape.WidthPt)
            + StringTable.xjd(-301259150)
            + NumberFormatter.FormatDoubleInvariant(shape.HeightPt)
            + StringTable.xjd(-301209792)
            + NumberFormatter.FormatInt(shapeIndex)
            + StringTable.xjd(-301351693);
        // Incremented after use, so successive pictures receive 1, 2, 3 and so on, in write order.
        shapeIndex++;
        return result;
    }
}

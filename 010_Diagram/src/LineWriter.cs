/*
 * Writes the cells of a Line as XML elements through an XmlStreamWriter. WriteAll calls each
 * per-cell writer once in a fixed order. Each of those uses the typed writer method that fits its
 * cell: double, formula, color, pattern, arrow size or integer.
 */
using Aspose.Diagram;

internal sealed class LineWriter

{
    /// <summary>
    /// Source of all written values; it and the writer are fixed at construction.
    /// </summary>
    private Line line;
    private XmlStreamWriter writer;

    internal LineWriter(Line line, XmlStreamWriter writer)
    {
        this.line = line;
        this.writer = writer;
    }

    /// <summary>
    /// Writes eleven elements, and this call order is the element order in the output, so
    /// reordering the calls changes the XML.
    /// </summary>
    internal void WriteAll()
    {
        WriteLineWeight();
        WriteCompoundType();
        WriteLineColor();
        WriteLinePattern();
        WriteRounding();
        WriteEndArrowSize();
        WriteBeginArrow();
        WriteEndArrow();
        WriteLineCap();
        WriteBeginArrowSize();
        WriteLineColorTrans();
    }

    internal void WriteLineWeight()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231455487), line.LineWeight);
    }

    internal void WriteCompoundType()
    {
        // Compound type is written from both its formula (Ufe) and its value cast to int.
        writer.WriteFormulaElement(StringTable.GetString2(-231360522), line.CompoundType.Ufe, (int)(line.CompoundType).Value);
    }

    internal void WriteLineColor()
    {
        writer.WriteColorValueElement(StringTable.GetString2(-231455470), line.LineColor);
    }

    internal void WriteLinePattern()
    {
        writer.WriteLinePatternElement(StringTable.GetString2(-231455262), line.LinePattern);
    }

    internal void WriteRounding()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231455284), line.Rounding);
    }

    internal void WriteEndArrowSize()
    {
        // End arrow size is written before the arrows and line cap, while begin arrow size comes
        // after the line cap.
        writer.WriteArrowSizeElement(StringTable.GetString2(-231455293), line.EndArrowSize);
    }

    internal void WriteBeginArrow()
    {
        writer.WriteIntValueElement(StringTable.GetString2(-231455314), line.BeginArrow);
    }

    internal void WriteEndArrow()
    {
        writer.WriteIntValueElement(StringTable.GetString2(-231455297), line.EndArrow);
    }

    internal void WriteLineCap()
    {
        writer.WriteIntValueElement(StringTable.GetString2(-231455346), line.LineCap);
    }

    internal void WriteBeginArrowSize()
    {
        writer.WriteArrowSizeElement(StringTable.GetString2(-231455332), line.BeginArrowSize);
    }

    internal void WriteLineColorTrans()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231455639), line.LineColorTrans);
    }
}

/// <summary>
/// Writes a drawing part as XML: WriteHeader opens the root element and declares its namespaces,
/// WriteShapes writes one element per shape, and WriteContent then closes the root. The constructor
/// chooses between two modes: chart-only when the exporter carries a chart, otherwise sheet mode
/// through the exporter's sheet writer. In sheet mode a chart sheet writes only the object of its
/// first chart. Otherwise each ShapeContext in exporter.items goes to the chart, text-body or
/// general ShapeWriter path according to its MsoDrawingType. A chart shape is written only if a
/// ChartExportContext with the same chart object exists in exporter.charts.
/// </summary>
internal sealed class ChartShapeWriter : PartWriterBase
{
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private SheetSaveWriter sheetWriter;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private Aspose.Cells.Charts.Chart chart;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private bool isChartOnly;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
private DrawingExporter exporter;
internal ChartShapeWriter(DrawingExporter exporter)
{
    this.exporter = exporter;
    // In chart-only mode sheetWriter stays null, so every later use of sheetWriter is guarded by
    // !isChartOnly.
    if (this.exporter.chart != null)
    {
        isChartOnly = true;
        chart = exporter.chart;
        return;
    }
    sheetWriter = exporter.sheetRef;
}
internal override void WriteContent(XmlStreamWriter writer)
{
    // When drawing output is suppressed, nothing is written at all, not even the root element.
    if (exporter.context.WorkbookData.Settings.IsDrawingSuppressed())
    {
        return;
    }
    WriteHeader(writer);
    WriteShapes(writer);
    // Closes the root element opened in WriteHeader, so these two steps must stay paired.
    writer.WriteFullEndElement();
    writer.WriteNewLineIfIndented();
    writer.Flush();
}
private void WriteShapes(XmlStreamWriter writer)
{
    if (!isChartOnly && sheetWriter.Sheet.Type == Aspose.Cells.SheetType.Chart)
    {
        WriteChartShape(new ShapeContext(exporter, sheetWriter.Sheet.ChartList[0].ChartObject, false), writer);
        return;
    }
    if (exporter.items == null || exporter.items.Length == 0)
    {
        return;
    }
    foreach (ShapeContext item in exporter.items)
    {
        Aspose.Cells.Drawing.Shape shape = item.Shape;
        // Null shapes in the item list are skipped.
        if (shape != null)
        {
            Aspose.Cells.Drawing.MsoDrawingType drawingType = shape.MsoDrawingType;
            if (drawingType == Aspose.Cells.Drawing.MsoDrawingType.Chart)
            {
                WriteChartShape(item, writer);
            }
            else if (((int)drawingType == 29 || (int)drawingType == 30) && EnumStringConverter.HasTextShape(shape))
            {
                WriteShapeBody(shape, writer);
            }
            else
            {
                WriteShape(item, writer);
            }
        }
    }
}
private void WriteShape(ShapeContext context, XmlStreamWriter writer)
{
    ShapeWriter shapeWriter = new ShapeWriter(context, true);
    shapeWriter.WriteShape(writer);
}
private void WriteShapeBody(Aspose.Cells.Drawing.Shape shape, XmlStreamWriter writer)
{
    ShapeWriter shapeWriter = new ShapeWriter(new ShapeContext(exporter, shape, false), true);
    shapeWriter.WriteShapeBodyOnly(writer);
}
private void WriteChartShape(ShapeContext context, XmlStreamWriter writer)
{
    // A chart shape with no matching export context is skipped silently.
    if (FindChartContext(context.Shape) == null)
    {
        return;
    }
    ShapeWriter shapeWriter = new ShapeWriter(context, true);
    shapeWriter.WriteShape(writer);
}
private ChartExportContext FindChartContext(Aspose.Cells.Drawing.Shape shape)
{
    int index, count;
    ChartExportContext chartContext;
    System.Collections.ArrayList charts;
    // The cast is valid because this method is reached only from WriteChartShape, which receives
    // Chart drawing types or a chart sheet's chart object.
    Aspose.Cells.Drawing.ChartShape chartShape = (Aspose.Cells.Drawing.ChartShape)(object)shape;
    charts = exporter.charts;
    count = charts.Count;
    if (!isChartOnly && sheetWriter.Sheet.Type == Aspose.Cells.SheetType.Chart)
    {
        // On a chart sheet only the first export context is searched: with 4 contexts only index 0
        // is checked, and with 0 contexts none are.
        count = System.Math.Min(1, count);
    }
    for (index = 0; index < count; index++)
    {
        chartContext = (ChartExportContext)charts[index];
        // Matches on object identity, not equality.
        if (chartContext.Chart != null && (object)chartContext.Chart.ChartObject == (object)chartShape)
        {
            return chartContext;
        }
    }
    return null;
}
[BoolFlag(true)]
private void WriteHeader(XmlStreamWriter writer)
{
    ExportContext7 context = exporter.sheetRef.Context;
    // Chart-only output writes standalone=false and the user-shapes namespace. Sheet mode writes
    // standalone=true and picks one of two root names according to whether the save format is
    // Excel97To2003.
    if (isChartOnly)
    {
        writer.WriteStandalone(false);
        writer.WriteSimpleElement(StringTable.GetString(-301084105));
        writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301284523), (string)null, context.Namespaces.GetUserShapesNamespace());
    }
    else
    {
        writer.WriteStandalone(true);
        if (exporter.context.SaveOptions.SaveFormat == Aspose.Cells.SaveFormat.Excel97To2003)
        {
            writer.WriteSimpleElement(StringTable.GetString(-301136543));
        }
        else
        {
            writer.WriteSimpleElement(StringTable.GetString(-301136560));
        }
        writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301136575), (string)null, context.Namespaces.GetDrawingNamespace());
    }
    // Both modes declare these three namespaces after the mode-specific one.
    writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301288514), (string)null, context.Namespaces.GetMainNamespace());
    writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301432573), (string)null, context.Namespaces.GetChartNamespace());
    writer.WriteQualifiedAttribute(StringTable.GetString(-301380479), StringTable.GetString(-301131073), (string)null, context.Namespaces.GetRelationshipNamespace());
}
}

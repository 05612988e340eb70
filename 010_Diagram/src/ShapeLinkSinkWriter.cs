/*
 * Writes a ShapeLinkSink as one element through a PropertyWriter. The element has an optional
 * attribute listing the sink's connection colours, then one child element per data set holding its
 * name and transform. Colours and matrix entries are each formatted with a table format string and
 * concatenated, and trailing white space is trimmed. Matrix values go through
 * RoundToInvariantString with 6, in the order M11, M12, M21, M22, Dx, Dy.
 */
using System.Drawing;

#pragma warning disable CS1591

/// <summary>
/// Defines the <see cref="ShapeLinkSinkWriter" />.
/// </summary>
internal sealed class ShapeLinkSinkWriter : ShapeGeometryBase
{
    private ShapeLinkSink sink;
    private PropertyWriter writer;

    /// <summary>
    /// Initializes a new instance of the <see cref="ShapeLinkSinkWriter"/> class.
    /// </summary>
    /// <param name="sink">The sink to write.</param>
    /// <param name="writer">The writer to write to.</param>
    public ShapeLinkSinkWriter(ShapeLinkSink sink, PropertyWriter writer)
    {
        this.sink = sink;
        this.writer = writer;
    }

    /// <inheritdoc/>
    public override void Render()
    {
        this.writer.Write(true);
        this.writer.Write(StringTable.GetString2(-231434671));
        this.writer.WriteOptional(StringTable.GetString2(-231434692), this.GetColorsText());
        // The data set children are written after the colour attribute and before the outer
        // element is closed, so they nest inside it.
        this.WriteDataSets();
        this.writer.WriteEndElement();
    }

    /// <summary>
    /// Writes the data sets with their name and transform.
    /// </summary>
    private void WriteDataSets()
    {
        foreach (NamedReference iq in this.sink.GetDataSets())
        {
            this.writer.Write(StringTable.GetString2(-231434739));
            this.writer.WriteOptional(StringTable.GetString2(-231434752), iq.Name);
            this.writer.WriteOptional(StringTable.GetString2(-231434729), this.FormatMatrix(iq.Reference));
            // Each data set element is closed before the next one opens, so they are written as
            // siblings.
            this.writer.WriteEndElement();
        }
    }

    private string GetColorsText()
    {
        string renderString = string.Empty;
        foreach (Color bt in this.sink.GetConnections())
        {
            string colorAsRGB = string.Format(StringTable.GetString2(-231434525), bt.R, bt.G, bt.B);
            renderString += colorAsRGB;
        }

        // TrimEnd(null) removes trailing white space, such as any separator the format string
        // leaves after the last colour.
        return renderString.TrimEnd(null);
    }

    private string FormatMatrix(TransformMatrix matrix)
    {
        string renderString = string.Empty;
        renderString += this.FormatValue(matrix.GetM11());
        renderString += this.FormatValue(matrix.GetM12());
        renderString += this.FormatValue(matrix.GetM21());
        renderString += this.FormatValue(matrix.GetM22());
        renderString += this.FormatValue(matrix.GetDx());
        renderString += this.FormatValue(matrix.GetDy());
        return renderString.TrimEnd(null);
    }

    private string FormatValue(float bt)
    {
        return string.Format(StringTable.GetString2(-231434546), DiagramValueConverter.RoundToInvariantString(bt, 6));
    }
}

/// <summary>
/// Writes shape geometry and line style data as XML elements.
/// </summary>
internal sealed class ShapeXmlSerializer
{
    /// <summary>
    /// Writes the path, line style and transform of a shape to the XML document.
    /// </summary>
    /// <param name="writer">The writer positioned at the point where the element should be written.</param>
    /// <param name="resolver">The resolver passed on to nested writers.</param>
    /// <param name="geometry">The geometry to write.</param>
    /// <returns>True if the element was written. False if no path data was found to write.</returns>
    internal static bool WriteShape(XmlOutputWriter writer, NameResolver resolver, ShapeGeometry geometry)
    {
        // A fresh builder is used for each call, and the same instance builds the second path
        // below.
        SvgPathBuilder builder = new SvgPathBuilder();
        // The flag passed here is false, while the second path below is built with true.
        string path = builder.BuildPath(geometry, false);
        // Nothing is written when the path is empty or equals that one fixed string, so callers
        // must not close an element after a false result.
        if (!DataConversionHelper.HasContent(path) || path == StringTable.GetString2(-231356687))
        {
            return false;
        }
        // The element is opened here, and every attribute after this point belongs to it. The
        // caller ends it, for example with CloseElement.
        writer.WriteString(StringTable.GetString2(-231368140));
        if (geometry.GetOwner3() != null)
        {
            // The width is scaled by 72 before it is written, so a width of 0.5 becomes 36.
            writer.WriteValueAttribute(StringTable.GetString2(-231368542), geometry.GetOwner3().GetWidth() * 72.0f);
            writer.WriteNamedAttribute(StringTable.GetString2(-231368568), PenStyleLookup.LineJoinName(geometry.GetOwner3().GetLineJoin()));
            // The miter limit only matters for mitered joins, so it is written for Miter and
            // MiterClipped and for no other join.
            if (geometry.GetOwner3().GetLineJoin() == System.Drawing.Drawing2D.LineJoin.Miter || geometry.GetOwner3().GetLineJoin() == System.Drawing.Drawing2D.LineJoin.MiterClipped)
            {
                writer.WriteValueAttribute(StringTable.GetString2(-231368555), geometry.GetOwner3().GetMiterLimit());
            }
            writer.WriteNamedAttribute(StringTable.GetString2(-231368836), PenStyleLookup.LineCapName(geometry.GetOwner3().GetEndCap()));
            writer.WriteNamedAttribute(StringTable.GetString2(-231368891), PenStyleLookup.LineCapName(geometry.GetOwner3().GetStartCap()));
            // Dash offset, dash cap and dash pattern are written only for non-solid lines. A solid
            // line carries none of them.
            if (geometry.GetOwner3().GetDashStyle() != System.Drawing.Drawing2D.DashStyle.Solid)
            {
                writer.WriteValueAttribute(StringTable.GetString2(-231368916), geometry.GetOwner3().GetDashOffset());
                writer.WriteNamedAttribute(StringTable.GetString2(-231368901), PenStyleLookup.DashCapName(geometry.GetOwner3().GetDashCap()));
                writer.WriteNamedAttribute(StringTable.GetString2(-231368953), FormatFloatArray(geometry.GetOwner3().GetDashPattern()));
            }
        }
        if (geometry.GetDocument() != null)
        {
            writer.WriteValueAttribute(StringTable.GetString2(-231368073), geometry.GetDocument());
        }
        // The path attribute follows the optional attributes and comes before any child elements,
        // since attributes cannot be written once a child has started.
        writer.WriteNamedAttribute(StringTable.GetString2(-231368177), path);
        if (geometry.GetFormat() != null)
        {
            // This second path is built with the flag set to true, unlike the main path.
            writer.WriteNamedAttribute(StringTable.GetString2(-231368159), builder.BuildPath(geometry.GetFormat(), true));
        }
        // The child elements come after all attributes. The geometry target is written before the
        // line brush.
        if (geometry.GetGeometryTarget() != null)
        {
            WriteBlockItem(writer, resolver, geometry.GetGeometryTarget());
        }
        if (geometry.GetOwner3() != null)
        {
            WriteDataSection(writer, resolver, geometry.GetOwner3());
        }

        return true;
    }

    /// <summary>
    /// Writes the end of the current element.
    /// </summary>
    /// <param name="writer">The writer to which to write the end tag.</param>
    internal static void CloseElement(XmlDocumentWriter writer)
    {
        writer.EndElement();
    }

    /// <summary>
    /// Creates a string out of an array of float values. The values are space separated.
    /// </summary>
    /// <param name="values">An array of floats.</param>
    /// <returns>A string representing the array of floats.</returns>
    private static string FormatFloatArray(float[] values)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // No separator is written after the last value, so {1, 2.5} gives "1 2.5" and an empty
        // array gives an empty string.
        for (int index = 0; index < values.Length; index++)
        {
            builder.Append(ValueFormatter.FormatFloatRound(values[index]));
            if (index < (values.Length - 1))
            {
                builder.Append(' ');
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Writes the brush of a line style as an element to the writer.
    /// </summary>
    /// <param name="writer">The writer to which to write the element.</param>
    /// <param name="resolver">The resolver passed on to the section writer.</param>
    /// <param name="lineStyle">The line style whose brush is written.</param>
    internal static void WriteDataSection(XmlOutputWriter writer, NameResolver resolver, LineStyle2 lineStyle)
    {
        // Each nested writer opens its own element, writes one item and closes it, so the caller's
        // element stays open after the call.
        writer.WriteString(StringTable.GetString2(-231368723));
        SectionWriter.WriteItem(writer, resolver, lineStyle.GetBrush());
        writer.EndElement();
    }

    /// <summary>
    /// Writes a markup node as an element to the writer.
    /// </summary>
    /// <param name="writer">The writer to which to write the element.</param>
    /// <param name="resolver">The resolver passed on to the section writer.</param>
    /// <param name="node">The node to write.</param>
    internal static void WriteBlockItem(XmlOutputWriter writer, NameResolver resolver, MarkupNode node)
    {
        writer.WriteString(StringTable.GetString2(-231368190));
        SectionWriter.WriteItem(writer, resolver, node);
        writer.EndElement();
    }


}

using System;
using System.IO;

/// <summary>
/// All overloads end in WriteTo(node, TokenEmitter, FormatState). A missing format becomes
/// FormatState.Create() and a missing encoding becomes null.
/// </summary>
internal static class NodeWriterExtensions
{
    /// <summary>
    /// Serialize the node passed as an argument into a string.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <returns>String</returns>
    public static string ToXmlString(this Expression4 node)
    {
        // The cast selects the string-encoding overload. A bare null would be ambiguous between
        // the string and FormatState overloads.
        return ToXmlString(node, (string)null);
    }


    /// <summary>
    /// Serialize the node passed as an argument into a string.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="encoding">The content encoding to use.</param>
    /// <returns>String</returns>
    public static string ToXmlString(this Expression4 node, string encoding)
    {
        return ToXmlString(node, FormatState.Create(), encoding);
    }

    /// <summary>
    /// Serialize the node passed as an argument into a string.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="format">The serilaziation format.</param>
    /// <returns>String</returns>
    public static string ToXmlString(this Expression4 node, FormatState format)
    {
        return ToXmlString(node, format, null);
    }

    /// <summary>
    /// Serialize the node passed as an argument into a string.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="format">The serilaziation format.</param>
    /// <param name="encoding">The content encoding to use.</param>
    /// <returns>String</returns>
    public static string ToXmlString(this Expression4 node, FormatState format,
        string encoding)
    {
        // Output is collected in memory and returned as one string. The encoding is only handed on
        // to the sink.
        using (StringWriter writer = new StringWriter())
        {
            WriteTo(node, writer, format, encoding);
            return writer.ToString();
        }

    }

    /// <summary>
    /// Serialize the node passed as an argument into a TextWriter.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="writer">The TextWriter to write to.</param>
    public static void WriteTo(this Expression4 node, TextWriter writer)
    {
        // The cast picks the encoding overload, for the same reason as in ToXmlString.
        WriteTo(node, writer, (string)null);
    }

    /// <summary>
    /// Serialize the node passed as an argument into a TextWriter using the specified encoding.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="writer">The TextWriter to write to.</param>
    /// <param name="encoding">The content encoding to use.</param>
    public static void WriteTo(this Expression4 node, TextWriter writer, String encoding)
    {
        WriteTo(node, writer, FormatState.Create(), encoding);
    }

    /// <summary>
    /// Serialize the node passed as an argument into a TextWriter.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="writer">The TextWriter to write to.</param>
    ///<param name="format">The serilaziation format.</param>
    public static void WriteTo(this Expression4 node, TextWriter writer, FormatState format)
    {
        WriteTo(node, writer, format, (string)null);
    }


    /// <summary>
    /// Serialize the node passed as an argument into a TextWriter using the specified encoding.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="writer">The TextWriter to write to.</param>
    ///<param name="format">The serilaziation format.</param>
    /// <param name="encoding">The content encoding to use.</param>
    public static void WriteTo(this Expression4 node, TextWriter writer, FormatState format,
        string encoding)
    {
        // Wraps the TextWriter so the rest of the chain writes to a TokenEmitter that carries the
        // encoding.
        WriteTo(node, new TextWriterSink(writer, encoding), format);
    }

    /// <summary>
    /// Serialize the node passed as an argument with some serialization settings and into the specified stream.
    /// </summary>
    /// <param name="node">The node to serialize.</param>
    /// <param name="ostream">The output stream</param>
    /// <param name="format">Serialization options.</param>
    public static void WriteTo(this Expression4 node, TokenEmitter ostream, FormatState format)
    {
        // Only format is checked, because the serializer comes from it. Node and ostream are
        // passed on as given.
        if (format == null)
        {
            throw new ArgumentNullException();
        }
        format.SerializerCreator().Serialize(node, ostream);
    }
}

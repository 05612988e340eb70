/*
 * Extension overloads serialize an Expression4 either to a returned string or to a TextWriter. The
 * shorter overloads fill in the default writer factory and SerializerOptions.Default, with a bool
 * choosing the indented factory, and then reach the four-argument WriteTo, which wraps the writer
 * in a printer from the factory.
 */
using System.IO;

internal static class SerializationExtensions
{
    public static string ToText(this Expression4 a)
    {
        return ToText(a, WriterFactory2.Instance, SerializerOptions.Default);
    }

    public static string ToText(this Expression4 a, IndentedWriterFactory b)
    {
        return ToText(a, (WriterFactory2)b, SerializerOptions.Default);
    }

    public static string ToText(this Expression4 a, bool b)
    {
        return ToText(a, b ? IndentedWriterFactory.Indented : WriterFactory2.Instance, SerializerOptions.Default);
    }

    /// <summary>
    /// The text is read before the StringWriter is disposed in the finally block, which also runs
    /// if serialization throws, and the exception still propagates.
    /// </summary>
    public static string ToText(this Expression4 a, WriterFactory2 b, SerializerOptions c)
    {
        string result;
        StringWriter stringWriter = new StringWriter();
        try
        {
            a.WriteTo(stringWriter, b, c);
            result = stringWriter.ToString();
        }
        finally
        {
            ((System.IDisposable)stringWriter)?.Dispose();
        }

        return result;
    }

    public static void WriteTo(this Expression4 a, TextWriter b)
    {
        a.WriteTo(b, WriterFactory2.Instance, SerializerOptions.Default);
    }

    public static void WriteTo(this Expression4 a, TextWriter b, IndentedWriterFactory c)
    {
        a.WriteTo(b, (WriterFactory2)c, SerializerOptions.Default);
    }

    public static void WriteTo(this Expression4 a, TextWriter b, bool c)
    {
        a.WriteTo(b, c ? IndentedWriterFactory.Indented : WriterFactory2.Instance, SerializerOptions.Default);
    }

    /// <summary>
    /// A null factory is rejected up front because CreatePrinter is called on it.
    /// </summary>
    public static void WriteTo(this Expression4 a, TextWriter b, WriterFactory2 c, SerializerOptions d)
    {
        if (c == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-843598409));
        }

        a.WriteTo(c.CreatePrinter(b), d);
    }

    /// <summary>
    /// Options must be non-null because they create the serializer that writes a into encoder b.
    /// </summary>
    public static void WriteTo(this Expression4 a, EncoderBase b, SerializerOptions c)
    {
        if (c == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-843598404));
        }

        c.CreateSerializer(b).Serialize(a);
    }
}

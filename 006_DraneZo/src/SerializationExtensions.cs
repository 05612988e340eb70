/*
 * Extension overloads that turn an element into a string or write it to a TextWriter, with
 * optional style and option arguments. Each shorter overload fills in defaults, a null option or a
 * style from TextStyle5.Create(), and delegates onward. Every path ends in the last WriteTo, which
 * hands the element to a layout run created over the sink.
 */
using System;
using System.IO;

/// <summary>
/// Extensions.
/// </summary>
internal static class SerializationExtensions
{
    public static string Serialize(this ElementBase element)
    {
        return element.Serialize(((string)(null)));
    }

    public static string Serialize(this ElementBase element, String option)
    {
        return element.Serialize(TextStyle5.Create(), option);
    }

    public static string Serialize(this ElementBase element, TextStyle5 style)
    {
        return element.Serialize(style, ((string)(null)));
    }

    public static string Serialize(this ElementBase element, TextStyle5 style, String option)
    {
        // Output collects in a StringWriter, which is disposed only after its text has been read.
        using (System.IO.StringWriter text = new System.IO.StringWriter())
        {
            element.WriteTo(text, style, option);
            return text.ToString();
        }
    }

    public static void WriteTo(this ElementBase element, System.IO.TextWriter writer)
    {
        element.WriteTo(writer, ((string)(null)));
    }

    public static void WriteTo(this ElementBase element, System.IO.TextWriter writer, String option)
    {
        element.WriteTo(writer, TextStyle5.Create(), option);
    }

    public static void WriteTo(this ElementBase element, System.IO.TextWriter writer, TextStyle5 style)
    {
        element.WriteTo(writer, style, ((string)(null)));
    }

    public static void WriteTo(this ElementBase element, System.IO.TextWriter writer, TextStyle5 style, string option)
    {
        // The TextWriter is wrapped in a JsonWriter carrying the option. The style passes on
        // unchanged.
        element.WriteTo(new JsonWriter(writer, option), style);
    }

    public static void WriteTo(this ElementBase element, ValueSink2 outputWriter, TextStyle5 style)
    {
        // Only here is the style checked. A null style passed to an explicit-style overload
        // arrives here and raises ArgumentNullException.
        if (style == null)
            throw new System.ArgumentNullException(StringDecoder2.GetString(1579580019));
        style.CreateLayoutRun(outputWriter).ehoj(element);
    }
}

/*
 * Serialises an exception and its chain of inner exceptions to an XML string, with one nested
 * element per exception holding its message, source and stack trace. Each text value first passes
 * through EscapeXml, which replaces characters outside the XML character range with a decoded
 * prefix followed by their formatted code.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class ExceptionXmlWriter
{
    public static string ToXmlString(Exception exception)
    {
        if (exception == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580273348));
        }
        StringWriter output = new StringWriter();
        // The using block disposes the writer before output.ToString() is read, so buffered XML is
        // flushed and open elements are closed first.
        using (XmlWriter writer = XmlWriter.Create(output))
        {
            WriteException(writer, StringDecoder2.GetString(1580273369), exception);
        }
        return output.ToString();
    }
    internal static void WriteException(XmlWriter writer, string elementName, Exception exception)
    {
        if (exception == null)
        {
            return;
        }
        writer.WriteStartElement(elementName);
        writer.WriteElementString(StringDecoder2.GetString(1580488351), EscapeXml(exception.Message));
        writer.WriteElementString(StringDecoder2.GetString(1580442238), EscapeXml(exception.Source));
        writer.WriteElementString(StringDecoder2.GetString(1580273385), EscapeXml(exception.StackTrace));
        // The recursion nests each inner exception inside its outer one, and the null check at the
        // top ends the chain.
        WriteException(writer, StringDecoder2.GetString(1580273400), exception.InnerException);
        writer.WriteEndElement();
    }
    internal static string EscapeXml(string text)
    {
        if (text == null)
        {
            return null;
        }
        // The builder stays null until the first invalid character, so text without any invalid
        // character is returned as the same string with no copy.
        StringBuilder builder = null;
        for (int i = 0; i < text.Length; i++)
        {
            char current = text[i];
            if (char.IsHighSurrogate(current))
            {
                // Only a well-formed high/low pair is copied through as is; a lone surrogate of
                // either kind fails IsValidXmlChar and is escaped.
                if (i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    if (builder != null)
                    {
                        builder.Append(current).Append(text[i + 1]);
                    }
                    i++;
                    continue;
                }
            }
            if (IsValidXmlChar(current))
            {
                if (builder != null)
                {
                    builder.Append(current);
                }
            }
            else
            {
                if (builder == null)
                {
                    builder = new StringBuilder(text.Length + 16).Append(text, 0, i);
                }
                StringBuilder escaped = builder.Append(StringDecoder2.GetString(1580446551));
                int code = current;
                escaped.Append(code.ToString(StringDecoder2.GetString(1580446574), CultureInfo.InvariantCulture));
            }
        }
        if (builder != null)
        {
            return builder.ToString();
        }
        return text;
    }
    private static bool IsValidXmlChar(char value)
    {
        if (value == '\t' || value == '\n' || value == '\r')
        {
            return true;
        }
        // Tab, LF and CR are accepted, as are 0x20–0xD7FF and 0xE000–0xFFFD; other control
        // characters, surrogates, 0xFFFE and 0xFFFF are rejected.
        if (value < ' ' || value > 55295)
        {
            return value >= 57344 && !(value > 65533);
        }
        return true;
    }
}

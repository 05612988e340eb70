/*
 * Defines an exception that carries an integer error code alongside its message, plus helpers for
 * building parser error messages. EscapeString rewrites text one character at a time into an
 * escaped form. BuildMessage combines the line, the column, the offending character (or an
 * end-of-input text) and the text before it, with both pieces escaped.
 */
using System;
using System.Text;

internal sealed class SvgException2 : Exception
{
    public SvgException2(string message, int code)
        : base(message)
    {
        errorCode = code;
    }

    readonly int errorCode;

    /// <summary>
    /// These are static fields, not constants, so their values can be changed at run time.
    /// </summary>
    public static int ParseErrorNone = 0;
    public static int ParseErrorIndex = 1;
    public static int ParseErrorSyntax = 2;
    public static int ParseErrorRange = 3;

    public static string EscapeString(string text)
    {
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < text.Length; index++)
        {
            char current = text[index];
            switch (current)
            {
                // Null characters are dropped entirely rather than escaped.
                case '\0':
                    continue;
                // Each listed control or quote character is replaced by its own fixed decoded text
                // and skips the generic handling below.
                case '\b':
                    builder.Append(StringDecoder2.GetString(1580497234));
                    continue;
                case '\t':
                    builder.Append(StringDecoder2.GetString(1580708173));
                    continue;
                case '\n':
                    builder.Append(StringDecoder2.GetString(1580709562));
                    continue;
                case '\f':
                    builder.Append(StringDecoder2.GetString(1580446556));
                    continue;
                case '\r':
                    builder.Append(StringDecoder2.GetString(1580708164));
                    continue;
                case '"':
                    builder.Append(StringDecoder2.GetString(1579551760));
                    continue;
                case '\'':
                    builder.Append(StringDecoder2.GetString(1580835361));
                    continue;
                case '\\':
                    builder.Append(StringDecoder2.GetString(1580669046));
                    continue;
            }
            // Any other character outside space through tilde is formatted by its code with a
            // decoded format, has padding added in front, is cut to its last four characters, and
            // gets a decoded prefix, so every such escape has the same width.
            if (current < ' ' || current > '~')
            {
                string padding = StringDecoder2.GetString(1579483159);
                int code = current;
                string hex = padding + code.ToString(StringDecoder2.GetString(1580565930));
                builder.Append(StringDecoder2.GetString(1580446551) + hex.Substring(hex.Length - 4));
                continue;
            }
            builder.Append(current);
        }
        return builder.ToString();
    }

    protected static string BuildMessage(bool eofSeen, int lexState, int errorLine, int errorColumn, string errorAfter, char currentChar)
    {
        // When eofSeen is true, a fixed text replaces the character details; otherwise the
        // character appears both escaped and as its integer code, so a tab contributes its escape
        // text and 9.
        return string.Concat(StringDecoder2.GetString(1579451530), errorLine.ToString(), StringDecoder2.GetString(1579451436), errorColumn.ToString(), StringDecoder2.GetString(1579451561), (eofSeen ? StringDecoder2.GetString(1579452226) : string.Concat(StringDecoder2.GetString(1580700880), EscapeString(currentChar.ToString()), StringDecoder2.GetString(1579451574), ((int)currentChar).ToString(), StringDecoder2.GetString(1579452232))), StringDecoder2.GetString(1579452241), EscapeString(errorAfter), StringDecoder2.GetString(1580700880));
    }

    public override string Message
    {
        get
        {
            return base.Message;
        }
    }
}

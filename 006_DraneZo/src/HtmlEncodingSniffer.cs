/*
 * Prescans HTML text for a meta tag that declares a character encoding and returns the first
 * usable one, or null. SniffEncoding moves from one '<' to the next, skipping comments, other tags
 * and their attributes. It reads each meta tag's attributes one at a time through ReadAttribute.
 * Both methods share one scanner, so each must leave the position where the other resumes. One
 * attribute's value is parsed by GetEncodingFromLabel on its own short-lived scanner, while
 * another's value is looked up directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class HtmlEncodingSniffer
{
    private TextScanner scanner;

    public HtmlEncodingSniffer(TextScanner scanner)
    {
        this.scanner = scanner;
    }

    /// <summary>
    /// Returns the encoding of the first meta tag that passes the checks below, or null when input
    /// runs out first. Meta tags that fail are skipped and scanning goes on.
    /// </summary>
    public Encoding SniffEncoding()
    {
        int current;
        while ((current = scanner.Flags()) != -1)
        {
            if (current != '<')
            {
                continue;
            }

            // The character after '<' picks the case: '!' for comments, M or m for a possible meta
            // tag, and anything else is handled as an ordinary tag further down.
            current = scanner.Flags();
            if (current == '!')
            {
                // Only '<!--' counts as a comment. For anything else the characters read here are
                // dropped and current stays '!', so the skip-to-'>' branch at the bottom handles
                // it.
                if (scanner.Flags() == '-' && scanner.Flags() == '-')
                {
                    scanner.SkipUntilText(StringDecoder2.GetString(1580636906));
                    continue;
                }
            }
            else if (current == 'M' || current == 'm')
            {
                // isMeta needs E, T and A after the M, in any letter case. Otherwise current still
                // holds the M, and the tag is skipped as an ordinary tag.
                bool isMeta = false;
                int next = scanner.Flags();
                if (next == 'E' || next == 'e')
                {
                    next = scanner.Flags();
                    if (next == 'T' || next == 't')
                    {
                        next = scanner.Flags();
                        isMeta = next == 'A' || next == 'a';
                    }
                }

                if (isMeta)
                {
                    // Consumes the rest of the tag name up to whitespace, '/' or end of input, so
                    // any tag name that starts with those four letters is read as a meta tag.
                    do
                    {
                        current = scanner.Flags();
                    }
                    while (current != -1 && current != '\t' && current != '\n' && current != '\f' && current != '\r' && current != ' ' && current != '/');

                    bool gotPragma = false;
                    bool? needPragma = null;
                    Encoding charset = null;
                    Dictionary<string, string> attributeList = new Dictionary<string, string>();
                    HtmlAttribute attribute;
                    while ((attribute = ReadAttribute()) != null)
                    {
                        // Only the first occurrence of each attribute name counts; later
                        // duplicates are skipped along with their values.
                        if (attributeList.ContainsKey(attribute.Name))
                        {
                            continue;
                        }
                        attributeList.Add(attribute.Name, attribute.Value);
                        string attributeName = attribute.Name ?? string.Empty;
                        if (attributeName == StringDecoder2.GetString(1580725523))
                        {
                            if (StringDecoder2.GetString(1580700696).Equals(attribute.Value))
                            {
                                gotPragma = true;
                            }
                        }
                        else if (attributeName == StringDecoder2.GetString(1580725538))
                        {
                            // The parsed value is used only while no encoding is set, so it never
                            // replaces an earlier one.
                            if (charset == null)
                            {
                                charset = GetEncodingFromLabel(attribute.Value);
                                needPragma = true;
                            }
                        }
                        else if (attributeName == StringDecoder2.GetString(1580725533))
                        {
                            if (!string.IsNullOrEmpty(attribute.Value))
                            {
                                charset = EncodingLookup.GetEncoding(attribute.Value);
                                needPragma = false;
                            }
                        }
                    }

                    if (!needPragma.HasValue || needPragma.GetValueOrDefault() && !gotPragma || charset == null)
                    {
                        continue;
                    }
                    // A UTF-16 declaration, in either byte order, is returned as UTF-8 without BOM
                    // instead.
                    if (object.Equals(EncodingLookup.Utf16BigEndianEncoding(), charset) || object.Equals(EncodingLookup.Utf16LittleEndianEncoding(), charset))
                    {
                        charset = EncodingLookup.Utf8NoBomEncoding();
                    }
                    return charset;
                }
            }

            if (current == '/')
            {
                current = scanner.Flags();
            }
            if ((current >= 'A' && current <= 'Z') || (current >= 'a' && current <= 'z'))
            {
                // Skips the rest of the tag name. Index() is tested before each step, so the
                // whitespace or '>' that ends the name is left for ReadAttribute.
                while ((current = scanner.Index()) != -1 && current != '\t' && current != '\n' && current != '\r' && current != '\f' && current != ' ' && current != '>')
                {
                    scanner.Flags();
                }
                // Reads and discards attributes until ReadAttribute returns null at the tag's '>'
                // or at end of input; the outer loop's next read then consumes the '>'.
                while (ReadAttribute() != null)
                {
                }
                continue;
            }
            // A '!' that did not open a comment, a '/' not followed by a letter, or a '?' skips
            // everything through the next '>'. Any other character after '<' is simply passed
            // over.
            if (current == '!' || current == '/' || current == '?')
            {
                do
                {
                    current = scanner.Flags();
                }
                while (current != -1 && current != '>');
            }
        }
        return null;
    }

    /// <summary>
    /// Reads one attribute and lowercases ASCII letters in its name and value. It returns null when
    /// the next non-space character is '&gt;' or when input ends before the attribute is complete.
    /// Whitespace and '/' before the name are skipped, and the tag's '&gt;' is never consumed.
    /// </summary>
    private HtmlAttribute ReadAttribute()
    {
        int current;
        while ((current = scanner.Index()) != -1 && (current == '\t' || current == '\n' || current == '\r' || current == '\f' || current == ' ' || current == '/'))
        {
            scanner.Flags();
        }
        if (scanner.Index() == '>')
        {
            return null;
        }

        StringBuilder name = StringBuilderPool.Rent();
        StringBuilder value = StringBuilderPool.Rent();
        try
        {
            // State 0 means the name is still being read, 1 means '=' was seen, and 2 means
            // whitespace ended the name and an '=' may still follow.
            byte state = 0;
            while ((current = scanner.Index()) != -1)
            {
                if (current == '>')
                {
                    return new HtmlAttribute(name.ToString(), string.Empty);
                }
                scanner.Flags();
                switch (current)
                {
                    case '=':
                        // An '=' before any name character is consumed and dropped, so it never
                        // starts an attribute with an empty name.
                        if (name.Length > 0)
                        {
                            state = 1;
                        }
                        break;
                    case '\t':
                    case '\n':
                    case '\f':
                    case '\r':
                    case ' ':
                        state = 2;
                        break;
                    case '/':
                    case '>':
                        // Slash ends a valueless attribute and is consumed; '>' is caught above and left unread.
                        return new HtmlAttribute(name.ToString(), string.Empty);
                    default:
                        if (current >= 'A' && current <= 'Z')
                        {
                            name.Append(char.ToLower((char)current));
                        }
                        else
                        {
                            name.Append((char)current);
                        }
                        break;
                }
                if (state != 0)
                {
                    break;
                }
            }

            // After whitespace, a name with no following '=' is returned without a value, and the
            // character found starts the next attribute. For example, 'a b=c' gives a, then b=c.
            if (state == 2)
            {
                while ((current = scanner.Index()) != -1 && (current == '\t' || current == '\n' || current == '\r' || current == '\f' || current == ' ' || current == '/'))
                {
                    scanner.Flags();
                }
                if (scanner.Index() != '=')
                {
                    return new HtmlAttribute(name.ToString(), string.Empty);
                }
                scanner.Flags();
            }

            // Whitespace and '/' between '=' and the value are skipped, so 'x= /y' reads x with
            // value y.
            while ((current = scanner.Index()) != -1 && (current == '\t' || current == '\n' || current == '\r' || current == '\f' || current == ' ' || current == '/'))
            {
                scanner.Flags();
            }

            while ((current = scanner.Index()) != -1)
            {
                if (current == '>')
                {
                    return new HtmlAttribute(name.ToString(), value.ToString());
                }
                scanner.Flags();
                switch (current)
                {
                    case '"':
                    case '\'':
                        {
                            int quote = current;
                            // A quoted value runs to the matching quote, which is consumed. If
                            // input ends first, break leaves the switch at -1 and the method
                            // returns null.
                            while ((current = scanner.Flags()) != -1)
                            {
                                if (current == quote)
                                {
                                    return new HtmlAttribute(name.ToString(), value.ToString());
                                }
                                if (current >= 'A' && current <= 'Z')
                                {
                                    value.Append(char.ToLower((char)current));
                                }
                                else
                                {
                                    value.Append((char)current);
                                }
                            }
                            break;
                        }
                    case '\t':
                    case '\n':
                    case '\f':
                    case '\r':
                    case ' ':
                    case '>':
                        return new HtmlAttribute(name.ToString(), value.ToString());
                    default:
                        if (current >= 'A' && current <= 'Z')
                        {
                            value.Append(char.ToLower((char)current));
                        }
                        else
                        {
                            value.Append((char)current);
                        }
                        break;
                }
            }
            return null;
        }
        finally
        {
            // Both pooled builders are returned on every exit path; the attribute being returned
            // already holds the strings made by ToString.
            StringBuilderPool.Return(name);
            StringBuilderPool.Return(value);
        }
    }

    /// <summary>
    /// Finds a fixed key inside the text and returns EncodingLookup's result for the name after its
    /// '='. It returns null for empty text, when no occurrence of the key is followed by '=', or
    /// when a quoted name is not closed. The same fixed string is the direct attribute name in
    /// SniffEncoding. For example, after the key, '= "abc"' and '=abc;' both look up abc.
    /// </summary>
    public static Encoding GetEncodingFromLabel(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return null;
        }

        ITextSource source = new TextSourceReader();
        try
        {
            source.SetText(content);
            using (TextScanner textScanner = new TextScanner(source))
            {
                int current;
                // An occurrence of the key that is not followed by '=' (after optional whitespace)
                // is passed over, and the search resumes after it.
                while (textScanner.Index() != -1)
                {
                    if (!textScanner.SkipUntilText(StringDecoder2.GetString(1580725533)))
                    {
                        return null;
                    }
                    textScanner.ConsumeText(StringDecoder2.GetString(1580725533));

                    while ((current = textScanner.Index()) != -1 && (current == '\t' || current == '\n' || current == '\r' || current == '\f' || current == ' '))
                    {
                        textScanner.Flags();
                    }

                    if (textScanner.Index() == '=')
                    {
                        textScanner.Flags();
                        while ((current = textScanner.Index()) != -1 && (current == '\t' || current == '\n' || current == '\r' || current == '\f' || current == ' '))
                        {
                            textScanner.Flags();
                        }

                        StringBuilder label = StringBuilderPool.Rent();
                        try
                        {
                            current = textScanner.Flags();
                            if (current == '"' || current == '\'')
                            {
                                int quote = current;
                                while ((current = textScanner.Flags()) != -1)
                                {
                                    if (current == quote)
                                    {
                                        return EncodingLookup.GetEncoding(label.ToString());
                                    }
                                    label.Append((char)current);
                                }
                                return null;
                            }

                            // The first character is appended without the terminator test, so
                            // '=;x' looks up ';x'.
                            label.Append((char)current);
                            while ((current = textScanner.Flags()) != -1 && current != '\t' && current != '\n' && current != '\r' && current != '\f' && current != ' ' && current != ';')
                            {
                                label.Append((char)current);
                            }
                            return EncodingLookup.GetEncoding(label.ToString());
                        }
                        finally
                        {
                            StringBuilderPool.Return(label);
                        }
                    }
                }
                return null;
            }
        }
        finally
        {
            // The scanner is disposed by its using block first and the source afterward, on every
            // exit path including the early returns.
            if (source != null)
            {
                source.Dispose();
            }
        }
    }

    private static long IndexOf(byte[] data, byte[] pattern)
    {
        for (int i = Array.IndexOf(data, pattern[0]); i >= 0 && i <= data.Length - pattern.Length; i = Array.IndexOf(data, pattern[0], i + 1))
        {
            if (data.Skip(i).Take(pattern.Length).SequenceEqual(pattern))
            {
                return i;
            }
        }
        return -1L;
    }

    private static bool StartsWith(byte[] data, byte[] prefix)
    {
        for (int i = 0; i < prefix.Length; i++)
        {
            if (data[i] != prefix[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Name and value pair produced by ReadAttribute. Name is never null there, and Value is empty
    /// for an attribute without a value.
    /// </summary>
    private sealed class HtmlAttribute
    {
        public string Name;
        public string Value;

        public HtmlAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    private static class Utf8Validator
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool IsContinuationByte(byte value)
        {
            return (value & 192) == 128;
        }

        /// <summary>
        /// Checks lead and continuation bit patterns only; overlong forms and surrogates are not
        /// rejected. A sequence cut off at the end of the array returns false.
        /// </summary>
        public static bool IsValidUtf8(byte[] data)
        {
            int index = 0;
            while (index < data.Length)
            {
                byte lead = data[index++];
                if ((lead & 128) != 0)
                {
                    if ((lead & 224) == 192)
                    {
                        if (index >= data.Length || !IsContinuationByte(data[index++]))
                        {
                            return false;
                        }
                    }
                    else if ((lead & 240) == 224)
                    {
                        if (index >= data.Length || !IsContinuationByte(data[index++]))
                        {
                            return false;
                        }
                        if (index >= data.Length || !IsContinuationByte(data[index++]))
                        {
                            return false;
                        }
                    }
                    else if ((lead & 248) == 240)
                    {
                        if (index >= data.Length || !IsContinuationByte(data[index++]))
                        {
                            return false;
                        }
                        if (index >= data.Length || !IsContinuationByte(data[index++]))
                        {
                            return false;
                        }
                        if (index >= data.Length || !IsContinuationByte(data[index++]))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}

/*
 * Scans one delimited tag of attribute-like items from a text buffer and, on success, builds a
 * node tree through the factory; any malformed or truncated input yields null. ParseTag reads a
 * three-character opener and an optional '/', then runs a character-by-character state machine.
 * For each item, that machine records the source ranges of its leading whitespace, name, '=',
 * quotes, value and trailing whitespace in an AttributeToken. Only once the separator and two '}'
 * characters have been seen are those recorded ranges turned into attribute nodes, so a failed
 * scan creates none of them.
 */
using System;
using System.Collections.Generic;

internal static class MarkupParser
{
    /// <summary>
    /// Worked trace with separator '&gt;' and input ' a="x" &gt;}}' after the opener. State 1 skips
    /// the space, and 'a' opens attribute 0 with that space as its NameSpan. '=' records name and
    /// equals and moves to state 4, and the quotes give ValueQuoteSpan, ValueSpan x and
    /// ValueEndSpan. The next space returns to state 1 with start on it, and '&gt;' makes that
    /// space the closing range before the two '}' complete the node.
    /// </summary>
    public static CompositeHandler ParseTag(TextBuffer text, TextCursor reader, ObjectFactory9 factory)
    {
        // Consumes the three-character opener; its range becomes the first node passed to
        // CreateNnk.
        IndexRange span2 = ReaderExtensions.ReadCount(reader, 3);
        // A '<' at the opener's end position minus one selects '>' as the separator; any other
        // character selects '%'.
        char separator = text[span2.GetEnd() - 1] == '<' ? '>' : '%';
        // Position right after the opener; start is reused throughout as the beginning of
        // whichever range is being recorded next.
        int start = reader.GetPosition();
        AttributeList attributes = new AttributeList();
        AttributeToken attribute = null;
        // Only tabs and spaces are skipped here, whereas the states below also skip line feeds,
        // carriage returns and form feeds.
        IndexRange leadingSpace = ReaderExtensions.ReadWhile(reader, ch => ch == '\t' || ch == ' ');
        ValueRenderer slash = null;
        // An optional '/' right after the opener and any tabs or spaces becomes its own node, and
        // the whitespace before it is attached to that node rather than to an attribute.
        if (reader.PeekChar() == '/')
        {
            slash = factory.CreateQjd(text, ReaderExtensions.ReadCount(reader, 1));
            if (!leadingSpace.IsEmpty())
            {
                slash.LeadingItems().Add(factory.CreateTriviaFor(text, leadingSpace));
            }
            // Ranges now start after the '/'.
            start = reader.GetPosition();
        }
        else
        {
            // Without a '/', rewinding puts the skipped whitespace back so state 1 sees it, and it
            // ends up in the first attribute's NameSpan or in the closing range.
            reader.Seek(start);
        }
        // current is set to the position of the character just read (position minus one) whenever
        // a range needs an end; start holds where the next range begins.
        int current = start;
        // State numbers: 1 between items, 2 inside a name, 3 after a name and whitespace, 4 after
        // '=', 5 unquoted value, 6 single-quoted value, 7 double-quoted value, 8 after a closing
        // quote, 11 separator seen, -1 failed.
        int state = 1;
        char c;
        // A '\0' from NextChar marks end of input and stops the loop, so any path that has not
        // returned by then falls through to null.
        while ((c = reader.NextChar()) != '\0')
        {
            switch (state)
            {
                // The failure state is only acted on when the next character is read; if input
                // ends first, the null at the bottom is returned instead.
                case -1:
                    return null;
                case 11:
                    // The two characters after the separator must both be '}'; the second is read
                    // only when the first one matches.
                    if (c != '}' || reader.NextChar() != '}')
                    {
                        return null;
                    }
                    // State 11 is always entered with start on the separator, so this
                    // three-character closing range covers the separator plus both braces.
                    CompositeHandler xmlNode = factory.CreateNnk(factory.CreateQjd(text, span2), slash, factory.CreateQjd(text, IndexRange.FromStartLength(start, 3)));
                    // Attributes are emitted in the order they were added: leading trivia if
                    // non-empty, one CreateOet node whose parts are null wherever no range was
                    // recorded, then trailing trivia if non-empty.
                    foreach (AttributeToken item in attributes)
                    {
                        IndexRange? span = item.GetNameSpan();
                        if (span.HasValue && !span.Value.IsEmpty())
                        {
                            xmlNode.AppendChild(factory.CreateTrivia(text, span.Value));
                        }
                        // NameEndSpan holds the name characters themselves; the NameSpan above
                        // holds what preceded them.
                        span = item.GetNameEndSpan();
                        FormulaNode name = span.HasValue ? factory.CreateRdtFrom(text, span.Value) : null;
                        span = item.GetEqualsSpan();
                        ValueRenderer equals = span.HasValue ? factory.CreateQjd(text, span.Value) : null;
                        span = item.GetValueQuoteSpan();
                        ValueRenderer openQuote = span.HasValue ? factory.CreateQjd(text, span.Value) : null;
                        span = item.GetValueSpan();
                        FormulaNode value = span.HasValue ? factory.CreateRdtFrom(text, span.Value) : null;
                        span = item.GetValueEndSpan();
                        ValueRenderer closeQuote = span.HasValue ? factory.CreateQjd(text, span.Value) : null;
                        xmlNode.AppendChild(factory.CreateOet(name, equals, openQuote, value, closeQuote));
                        // Only the attribute that was current when the separator arrived can carry
                        // a closing range, so trailing whitespace lands after the last attribute's
                        // node.
                        span = item.GetClosingSpan();
                        if (span.HasValue && !span.Value.IsEmpty())
                        {
                            xmlNode.AppendChild(factory.CreateTrivia(text, span.Value));
                        }
                    }
                    return xmlNode;
                case 1:
                    switch (c)
                    {
                        case '\t':
                        case '\n':
                        case '\u000c':
                        case '\r':
                        case ' ':
                            break;
                        case '\0':
                            state = -1;
                            break;
                        // A quote with no name before it starts a nameless attribute; text since
                        // start becomes its NameSpan, and state 6 reads up to the matching single
                        // quote.
                        case '\'':
                            attribute = attributes.AddAttribute();
                            current = reader.GetPosition() - 1;
                            attribute.SetNameSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetValueQuoteSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 6;
                            break;
                        case '"':
                            attribute = attributes.AddAttribute();
                            current = reader.GetPosition() - 1;
                            attribute.SetNameSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetValueQuoteSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 7;
                            break;
                        default:
                            // Here a name must begin with a letter or digit; '-' and '_' can begin
                            // a name only from state 3.
                            if (char.IsLetterOrDigit(c))
                            {
                                attribute = attributes.AddAttribute();
                                current = reader.GetPosition() - 1;
                                attribute.SetNameSpan(IndexRange.FromStartEnd(start, current));
                                start = current;
                                state = 2;
                            }
                            else if (c == separator)
                            {
                                // Separator reached: whitespace since start becomes the closing
                                // range of the last attribute, or goes into no node at all when no
                                // attribute exists yet.
                                current = reader.GetPosition() - 1;
                                if (attribute != null)
                                {
                                    attribute.SetClosingSpan(IndexRange.FromStartEnd(start, current));
                                }
                                start = current;
                                state = 11;
                            }
                            else
                            {
                                // Any other character, such as '=' with no name before it, fails
                                // the parse.
                                state = -1;
                            }
                            break;
                    }
                    break;
                case 2:
                    switch (c)
                    {
                        case '\0':
                            state = -1;
                            break;
                        case '\t':
                        case '\n':
                        case '\u000c':
                        case '\r':
                        case ' ':
                            // Whitespace ends the name; start moves onto the whitespace so it can
                            // become the next item's NameSpan or the closing range.
                            current = reader.GetPosition() - 1;
                            attribute.SetNameEndSpan(IndexRange.FromStartEnd(start, current));
                            start = current;
                            state = 3;
                            break;
                        case '=':
                            // '=' directly after the name records both ranges, and the value is
                            // looked for in state 4.
                            current = reader.GetPosition() - 1;
                            attribute.SetNameEndSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetEqualsSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 4;
                            break;
                        default:
                            // A separator directly after the name ends the tag without setting a
                            // closing range on this attribute.
                            if (separator == c)
                            {
                                current = reader.GetPosition() - 1;
                                attribute.SetNameEndSpan(IndexRange.FromStartEnd(start, current));
                                start = current;
                                state = 11;
                            }
                            else if (c != '/' || attributes.IndexOf(attribute) != 0)
                            {
                                // A '/' passes unchecked only while this is the first attribute
                                // (index 0), so it may appear in that name; in any later name it
                                // fails like any other character outside letters, digits, '-' and
                                // '_'.
                                if (!char.IsLetterOrDigit(c) && c != '-' && c != '_')
                                {
                                    state = -1;
                                }
                            }
                            break;
                    }
                    break;
                case 3:
                    switch (c)
                    {
                        case '\t':
                        case '\n':
                        case '\u000c':
                        case '\r':
                        case ' ':
                            break;
                        case '\0':
                            state = -1;
                            break;
                        // A quote after a bare name and whitespace does not become that name's
                        // value: it opens a new nameless attribute, and the previous one keeps a
                        // name only.
                        case '\'':
                            attribute = attributes.AddAttribute();
                            current = reader.GetPosition() - 1;
                            attribute.SetNameSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetValueQuoteSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 6;
                            break;
                        case '"':
                            attribute = attributes.AddAttribute();
                            current = reader.GetPosition() - 1;
                            attribute.SetNameSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetValueQuoteSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 7;
                            break;
                        case '=':
                            current = reader.GetPosition() - 1;
                            attribute.SetEqualsSpan(IndexRange.FromStartLength(current, 1));
                            // Here start is set past the '=', so a terminator right after keeps
                            // '=' out of the closing span.
                            start = reader.GetPosition();
                            state = 4;
                            break;
                        default:
                            // Another name after whitespace starts a new attribute, and the
                            // whitespace becomes its NameSpan.
                            if (char.IsLetterOrDigit(c) || c == '-' || c == '_')
                            {
                                attribute = attributes.AddAttribute();
                                current = reader.GetPosition() - 1;
                                attribute.SetNameSpan(IndexRange.FromStartEnd(start, current));
                                start = current;
                                state = 2;
                            }
                            else if (separator == c)
                            {
                                // The closing range is the whitespace between the last name and
                                // the separator.
                                current = reader.GetPosition() - 1;
                                attribute.SetClosingSpan(IndexRange.FromStartEnd(start, current));
                                start = current;
                                state = 11;
                            }
                            else
                            {
                                state = -1;
                            }
                            break;
                    }
                    break;
                case 4:
                    switch (c)
                    {
                        case '\t':
                        case '\n':
                        case '\u000c':
                        case '\r':
                        case ' ':
                            break;
                        case '\0':
                            state = -1;
                            break;
                        // A further '=' replaces the recorded equals range, so only the last one
                        // in a run is kept.
                        case '=':
                            current = reader.GetPosition() - 1;
                            attribute.SetEqualsSpan(IndexRange.FromStartLength(current, 1));
                            start = current;
                            state = 4;
                            break;
                        case '\'':
                            // Whitespace between '=' and a quoted value is skipped without going
                            // into any range.
                            current = reader.GetPosition() - 1;
                            attribute.SetValueQuoteSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 6;
                            break;
                        case '"':
                            current = reader.GetPosition() - 1;
                            attribute.SetValueQuoteSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 7;
                            break;
                        default:
                            if (char.IsLetterOrDigit(c) || c == '-' || c == '_')
                            {
                                // An unquoted value begins at this character and continues in
                                // state 5.
                                start = reader.GetPosition() - 1;
                                state = 5;
                            }
                            else if (separator == c)
                            {
                                // '=' followed directly by the separator leaves the attribute with
                                // an equals range but no value range.
                                current = reader.GetPosition() - 1;
                                attribute.SetClosingSpan(IndexRange.FromStartEnd(start, current));
                                start = current;
                                state = 11;
                            }
                            else
                            {
                                state = -1;
                            }
                            break;
                    }
                    break;
                case 5:
                    switch (c)
                    {
                        case '\0':
                            state = -1;
                            break;
                        case '\t':
                        case '\n':
                        case '\u000c':
                        case '\r':
                        case ' ':
                            // Whitespace ends the unquoted value and returns to state 1 with start
                            // on the whitespace; for a=b c the value is b, and c starts the next
                            // attribute.
                            current = reader.GetPosition() - 1;
                            attribute.SetValueSpan(IndexRange.FromStartEnd(start, current));
                            start = current;
                            state = 1;
                            break;
                        case '"':
                        case '\'':
                        // Quotes or '=' inside an unquoted value fail the parse.
                        case '=':
                            state = -1;
                            break;
                        default:
                            if (separator == c)
                            {
                                // The separator ends the value directly, and no closing range is
                                // recorded.
                                current = reader.GetPosition() - 1;
                                attribute.SetValueSpan(IndexRange.FromStartEnd(start, current));
                                start = current;
                                state = 11;
                            }
                            else if (!char.IsLetterOrDigit(c) && c != '-' && c != '_')
                            {
                                state = -1;
                            }
                            break;
                    }
                    break;
                case 6:
                    // Everything up to the next single quote is value text, including whitespace,
                    // the separator and double quotes; there is no escape handling.
                    switch (c)
                    {
                        case '\0':
                            state = -1;
                            break;
                        case '\'':
                            // ValueSpan excludes both quotes. With the opening quote at offset 10
                            // and text ab, ValueQuoteSpan starts at 10 with length 1, ValueSpan
                            // runs from 11 to 13, and ValueEndSpan starts at 13 with length 1.
                            current = reader.GetPosition() - 1;
                            attribute.SetValueSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetValueEndSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 8;
                            break;
                    }
                    break;
                case 7:
                    // Same as state 6 but closed by a double quote, so a single quote is ordinary
                    // text here.
                    switch (c)
                    {
                        case '\0':
                            state = -1;
                            break;
                        case '"':
                            current = reader.GetPosition() - 1;
                            attribute.SetValueSpan(IndexRange.FromStartEnd(start, current));
                            attribute.SetValueEndSpan(IndexRange.FromStartLength(current, 1));
                            start = reader.GetPosition();
                            state = 8;
                            break;
                    }
                    break;
                case 8:
                    switch (c)
                    {
                        case '\0':
                            state = -1;
                            continue;
                        case '\t':
                        case '\n':
                        case '\u000c':
                        case '\r':
                        case ' ':
                            // Whitespace after a closing quote is needed before another attribute
                            // can follow; start is set onto it so it becomes the next NameSpan or
                            // the closing range, and continue skips the separator check below.
                            start = reader.GetPosition() - 1;
                            state = 1;
                            continue;
                    }
                    // Separator after a quoted value: the closing range runs from just after the
                    // quote to the separator and is empty when they touch.
                    if (separator == c)
                    {
                        current = reader.GetPosition() - 1;
                        if (attribute != null)
                        {
                            attribute.SetClosingSpan(IndexRange.FromStartEnd(start, current));
                        }
                        start = current;
                        state = 11;
                    }
                    else
                    {
                        // Any other character directly after a closing quote fails, as in "a"b.
                        state = -1;
                    }
                    break;
            }
        }
        // Reached only when input ends before the tag is complete.
        return null;
    }

    /// <summary>
    /// Attributes in source order; AddAttribute appends a new, empty token and returns it so the
    /// caller fills its ranges in place.
    /// </summary>
    private sealed class AttributeList : List<AttributeToken>
    {
        public AttributeToken AddAttribute()
        {
            AttributeToken ret = new AttributeToken();
            Add(ret);
            return ret;
        }
    }

    /// <summary>
    /// Source ranges recorded for one attribute during the scan; each stays null until the state
    /// machine reaches that part, and the emit loop turns each null into a null node part.
    /// </summary>
    private sealed class AttributeToken
    {
        /// <summary>
        /// Text from where the previous item or the opener ended up to this attribute's first
        /// character; emitted as trivia before the attribute's node.
        /// </summary>
        private IndexRange? nameSpan;
        /// <summary>
        /// The name characters themselves; null for a nameless quoted attribute.
        /// </summary>
        private IndexRange? nameEndSpan;
        /// <summary>
        /// The single '=' character, or the last one when several appear.
        /// </summary>
        private IndexRange? equalsSpan;
        /// <summary>
        /// The opening quote; null for unquoted values.
        /// </summary>
        private IndexRange? valueQuoteSpan;
        /// <summary>
        /// Value text without its quotes.
        /// </summary>
        private IndexRange? valueSpan;
        /// <summary>
        /// The closing quote, set only for quoted values.
        /// </summary>
        private IndexRange? valueEndSpan;
        /// <summary>
        /// Whitespace between this attribute and the separator; only the last attribute can receive
        /// it, and it stays null when the separator follows a name or an unquoted value directly.
        /// </summary>
        private IndexRange? closingSpan;

        public IndexRange? GetNameSpan()
        {
            return nameSpan;
        }

        public void SetNameSpan(IndexRange? value)
        {
            nameSpan = value;
        }

        public IndexRange? GetNameEndSpan()
        {
            return nameEndSpan;
        }

        public void SetNameEndSpan(IndexRange? value)
        {
            nameEndSpan = value;
        }

        public IndexRange? GetEqualsSpan()
        {
            return equalsSpan;
        }

        public void SetEqualsSpan(IndexRange? value)
        {
            equalsSpan = value;
        }

        public IndexRange? GetValueQuoteSpan()
        {
            return valueQuoteSpan;
        }

        public void SetValueQuoteSpan(IndexRange? value)
        {
            valueQuoteSpan = value;
        }

        public IndexRange? GetValueSpan()
        {
            return valueSpan;
        }

        public void SetValueSpan(IndexRange? value)
        {
            valueSpan = value;
        }

        public IndexRange? GetValueEndSpan()
        {
            return valueEndSpan;
        }

        public void SetValueEndSpan(IndexRange? value)
        {
            valueEndSpan = value;
        }

        public IndexRange? GetClosingSpan()
        {
            return closingSpan;
        }

        public void SetClosingSpan(IndexRange? value)
        {
            closingSpan = value;
        }
    }
}

using System;

internal sealed class AutoLinkTokenizer : RenderNode
{
    private static readonly char[] triggerChars = new char[]
    {
        '&',
        '(',
        '{'
    };
    /// <summary>
    /// Set by IsNewLine and changed again by ScanNewLine, which moves it to EmailDomain or
    /// UrlQuery. It carries one IsNewLine result into the next scan, so each scan needs a fresh
    /// IsNewLine at its own position.
    /// </summary>
    private ScanState state;
    /// <summary>
    /// Answers whether a link may start here and leaves the cursor where it found it. The '@'
    /// search runs to the end of the source, not just to the next space. An '@' anywhere later in
    /// the text therefore makes the position an email candidate, and ScanNewLine must reject it if
    /// no address follows.
    /// </summary>
    public override bool IsNewLine(ParseContext2 context)
    {
        bool containsAt = false;
        int startPosition = context.GetCursor().GetPosition();
        char currentChar;
        // A 0 char ends the forward search.
        while ((currentChar = context.GetCursor().NextChar()) != 0)
        {
            if (currentChar == '@')
            {
                containsAt = true;
                break;
            }
        }
        // Seek back before peeking so that the keyword checks below, and the later scan, start
        // from the original position.
        context.GetCursor().Seek(startPosition);
        currentChar = context.GetCursor().PeekChar();
        // The check only runs when the current char is not one of the trigger chars or an '@' appears
        // anywhere ahead.
        if ((Array.IndexOf(triggerChars, currentChar) == -1 || containsAt))
        {
            if (this.StartsWithKeyword("doi:", context) || this.StartsWithKeyword("http:", context) || this.StartsWithKeyword("https:", context) || this.StartsWithKeyword("www.", context) || this.StartsWithKeyword("xri:", context))
            {
                this.state = ScanState.Url;
                return true;
            }
            // The non-short-circuit '|' still calls StartsWithKeyword when containsAt is true.
            // That call only reads, so the outcome equals that of '||'.
            if (this.StartsWithKeyword("mailto:", context) | containsAt)
            {
                this.state = ScanState.Email;
                return true;
            }
            // 'aim:' gets the Other state, which ScanNewLine handles in the same branch as Url.
            if (this.StartsWithKeyword("aim:", context))
            {
                this.state = ScanState.Other;
                return true;
            }
        }
        // A failed match leaves state as an earlier call set it.
        return false;
    }
    private bool StartsWithKeyword(string pattern, ParseContext2 context)
    {
        // Fewer than pattern.Length chars after the cursor means no match.
        try
        {
            return context.GetCursor().GetSource().Substring(context.GetCursor().GetPosition(), pattern.Length).StartsWith(pattern, StringComparison.InvariantCultureIgnoreCase);
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }
    /// <summary>
    /// Consumes one link starting at the cursor, adds it to the context and returns Found. state
    /// must already have been set by IsNewLine at this position.
    /// </summary>
    public override StatusKey ScanNewLine(ParseContext2 context)
    {
        TextCursor cursor;
        int startPosition;
        char currentChar;
        TextBuffer srcReader;
        cursor = context.GetCursor();
        srcReader = context.GetCursor().GetSource();
        startPosition = cursor.GetPosition();
        // Depth of '(' seen in the query. It goes negative on an unmatched ')'.
        int pOpenedParentheses = 0;
        bool pendingEmail = false;
        // Set only when the Email state meets '@' and passed on to CreateAutoLink, so scans in the
        // URL states always pass false.
        bool containsAt = false;
        currentChar = cursor.NextChar();
        // The first character is consumed before the loop and must be a letter, digit or address
        // character. The per-state rules apply from the second character on.
        if (!char.IsLetterOrDigit(currentChar) && !CharClass.IsAddressChar(currentChar))
        {
            return this.Reset(cursor, startPosition);
        }
        while ((currentChar = cursor.NextChar()) != 0)
        {
            switch (this.state)
            {
                case ScanState.Email:
                    // Letters, digits and address characters extend the local part. A ':' is
                    // allowed as a scheme end, as in "mailto:", if the scheme length is valid. An
                    // '@' switches to the domain, and anything else rejects the match.
                    if (!CharClass.IsAddressChar(currentChar) && !char.IsLetterOrDigit(currentChar))
                    {
                        if (currentChar == ':')
                        {
                            if (!this.HasValidSchemeLength(cursor, startPosition))
                            {
                                return this.Reset(cursor, startPosition);
                            }
                        }
                        else if (currentChar == '@')
                        {
                            containsAt = true;
                            this.state = ScanState.EmailDomain;
                        }
                        else
                        {
                            return this.Reset(cursor, startPosition);
                        }
                    }
                    break;
                case ScanState.EmailDomain:
                    // In the domain only letters, digits and single dots are kept. Whitespace ends
                    // the address, and any other character rejects it.
                    if (!char.IsLetterOrDigit(currentChar))
                    {
                        if (currentChar == ' ' || currentChar == '\r' || currentChar == '\n')
                        {
                            // Walk back over the whitespace and any non-alphanumerics before it,
                            // then step forward once, so the link ends at the last letter or
                            // digit.
                            while (!char.IsLetterOrDigit(currentChar))
                            {
                                cursor.Retreat();
                                currentChar = cursor.PeekChar();
                            }
                            cursor.Advance();
                            this.AddLink(containsAt, startPosition, cursor, context, srcReader);
                            return StatusKey.Found;
                        }
                        else if (currentChar == '.')
                        {
                            // A dot must be followed by a letter, digit, space, CR or LF, so
                            // "a@b..c" and "a@b.-c" are rejected. The peeked character is pushed
                            // back so the loop reads it again.
                            char ch = cursor.NextChar();
                            if (char.IsLetterOrDigit(ch) || ch == ' ' || ch == '\r' || ch == '\n')
                            {
                                cursor.Retreat();
                            }
                            else
                            {
                                return this.Reset(cursor, startPosition);
                            }
                        }
                        else
                        {
                            return this.Reset(cursor, startPosition);
                        }
                    }
                    break;
                case ScanState.Other:
                case ScanState.Url:
                    // Letters, digits, '/' and '.' extend the URL. A ':' rechecks the scheme
                    // length from the start, and '?' switches to the query state.
                    if (!char.IsLetterOrDigit(currentChar) && currentChar != '/' && currentChar != '.')
                    {
                        if (!pendingEmail && currentChar == ':')
                        {
                            if (!this.HasValidSchemeLength(cursor, startPosition))
                            {
                                return this.Reset(cursor, startPosition);
                            }
                        }
                        else if (currentChar == '?')
                        {
                            this.state = ScanState.UrlQuery;
                        }
                        else if (currentChar == ';' && CharClass.IsSeparator(cursor.PeekChar(1)))
                        {
                            while (currentChar != '&')
                            {
                                cursor.Retreat();
                                currentChar = cursor.PeekChar();
                                if (currentChar == 0)
                                {
                                    return this.Reset(cursor, startPosition);
                                }
                            }
                            this.AddLink(containsAt, startPosition, cursor, context, srcReader);
                            return StatusKey.Found;
                        }
                        else
                        {
                            while (!char.IsLetterOrDigit(currentChar) && currentChar != ')')
                            {
                                cursor.Retreat();
                                currentChar = cursor.PeekChar();
                            }
                            cursor.Advance();
                            this.AddLink(containsAt, startPosition, cursor, context, srcReader);
                            return StatusKey.Found;
                        }
                    }
                    break;
                case ScanState.UrlQuery:
                    // Parentheses are counted so that a balanced pair, as in "?q=(a)", stays
                    // inside the link.
                    if (currentChar == '(')
                    {
                        pOpenedParentheses++;
                    }
                    else if (currentChar == ')')
                    {
                        pOpenedParentheses--;
                        // An unmatched ')' ends the link there only if no letter or digit follows
                        // anywhere later in the text. Otherwise the ')' is kept and scanning goes
                        // on. The depth stays negative, so each later ')' repeats this look-ahead.
                        if (pOpenedParentheses < 0)
                        {
                            int checkpoint = cursor.GetPosition();
                            bool foundValidChar = false;
                            while ((currentChar = cursor.NextChar()) != 0)
                            {
                                if (char.IsLetterOrDigit(currentChar))
                                {
                                    foundValidChar = true;
                                    break;
                                }
                            }
                            // Return to where the look-ahead began so the main loop reads the
                            // found letter or digit again.
                            cursor.Seek(checkpoint);
                            if (foundValidChar == false)
                            {
                                cursor.Retreat();
                                this.AddLink(containsAt, startPosition, cursor, context, srcReader);
                                return StatusKey.Found;
                            }
                        }
                    }
                    else
                    {
                        // Same cut back to the nearest '&' as in the Url state, but here the
                        // separator test is on the next character.
                        if (currentChar == ';' && CharClass.IsSeparator(cursor.PeekChar()))
                        {
                            while (currentChar != '&')
                            {
                                cursor.Retreat();
                                currentChar = cursor.PeekChar();
                                if (currentChar == 0)
                                {
                                    return this.Reset(cursor, startPosition);
                                }
                            }
                            this.AddLink(containsAt, startPosition, cursor, context, srcReader);
                            return StatusKey.Found;
                        }
                        if (!char.IsLetterOrDigit(currentChar))
                        {
                            // Non-alphanumeric URL characters keep the query going. Anything else
                            // trims trailing punctuation and ends the link, as in the Url state.
                            if (CharClass.IsUrlChar(currentChar))
                            {
                                break;
                            }
                            while (!char.IsLetterOrDigit(currentChar) && currentChar != ')')
                            {
                                cursor.Retreat();
                                currentChar = cursor.PeekChar();
                            }
                            cursor.Advance();
                            this.AddLink(containsAt, startPosition, cursor, context, srcReader);
                            return StatusKey.Found;
                        }
                    }
                    break;
            }
        }
        // Running out of text ends a link whose domain or path has begun, with trailing
        // punctuation dropped; an address without its domain rewinds the cursor.
        if (this.state != ScanState.Email)
        {
            // The trim never passes the start position. A ')' is kept in the URL states but
            // trimmed in an email domain.
            while (!char.IsLetterOrDigit(currentChar) && (currentChar != ')' || this.state == ScanState.EmailDomain) && cursor.GetPosition() > startPosition)
            {
                cursor.Retreat();
                currentChar = cursor.PeekChar();
            }
            cursor.Advance();
            this.AddLink(containsAt, startPosition, cursor, context, srcReader);
            return StatusKey.Found;
        }
        return this.Reset(cursor, startPosition);
    }
    private void AddLink(bool containsAt, int start, TextCursor input, ParseContext2 context, TextBuffer srcReader)
    {
        // The content covers the scanned text from start to the cursor. Both delimiters are empty
        // ranges at 0, so the link carries no delimiter text.
        IndexRange range = new IndexRange(start, input.GetPosition() - start);
        StyledTextOperation link = context.GetInlineFactory().CreateAutoLink(context.GetInlineFactory().CreateDelimiter(srcReader, new IndexRange(0, 0)), context.GetInlineFactory().CreateContent(srcReader, range), context.GetInlineFactory().CreateDelimiter(srcReader, new IndexRange(0, 0)), containsAt);
        context.AddInline(link);
    }
    private bool HasValidSchemeLength(TextCursor reader, int start)
    {
        // The length is the distance from start to the cursor less one, and it must fall in 2 to
        // 32 inclusive. For example, start 10 and position 17 give 6, which passes, while start 10
        // and position 12 give 1, which fails.
        int schemeLength = reader.GetPosition() - start - 1;
        if (schemeLength < 2 || schemeLength > 32)
        {
            return false;
        }
        return true;
    }
    private StatusKey Reset(TextCursor input, int start)
    {
        // Every failed scan ends here, so the caller sees an unmoved cursor.
        input.Seek(start);
        return StatusKey.Empty;
    }
    /// <summary>
    /// Url and Other share one branch. Email holds until '@', after which EmailDomain applies.
    /// UrlQuery is entered only from Url or Other, on '?'.
    /// </summary>
    private enum ScanState
    {
        Url,
        UrlQuery,
        Email,
        EmailDomain,
        Other
    }
}

/*
 * Turns the text held by a RowCursor into a flat list of style-sheet tokens. Tokenize calls
 * ConsumeToken until the end-of-input sentinel, and ConsumeToken reads one code point and
 * dispatches on it to a per-character handler. Every handler shares one scanner cursor (buffer),
 * reading ahead with Peek and stepping back with Retreat so a helper such as ConsumeNumericToken
 * can reconsume the first character. Names, strings and URLs are sliced straight from the source
 * until a backslash appears; from then on they are rebuilt in a pooled StringBuilder and interned
 * through stringTable. Unterminated or malformed constructs are reported to errorSink and still
 * produce a token.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Creates and owns the CharScanner2 over the source, so an instance must be disposed once
/// tokenizing is done.
/// </summary>
internal sealed class CssTokenizer : IDisposable
{
    /// <summary>
    /// Every token's slice is cut from this cursor by position, so positions read from buffer must
    /// refer to the same text.
    /// </summary>
    private readonly RowCursor source;
    /// <summary>
    /// Only the KeepComments bit is checked, to decide whether comment tokens reach the output.
    /// </summary>
    private readonly TokenizerOptions flags;
    /// <summary>
    /// Created in the constructor and advanced by every Consume method; Dispose sets it to null.
    /// </summary>
    private CharScanner2 buffer;
    /// <summary>
    /// Receives reports for unterminated comments, strings and URLs and for stray backslashes; the
    /// token is still returned afterwards.
    /// </summary>
    private readonly NodeVisitor6 errorSink;
    /// <summary>
    /// Interns rebuilt text with ResolveName and turns it into NullableText with ResolveKind.
    /// </summary>
    private readonly ReferenceResolver stringTable;
    private readonly LogSinkBase logSink;

    public CssTokenizer(RowCursor source, TokenizerOptions flags, ReferenceResolver stringTable, NodeVisitor6 errorSink, LogSinkBase logSink)
    {
        this.source = source;
        this.flags = flags;
        buffer = new CharScanner2(source, true);
        this.errorSink = errorSink;
        this.stringTable = stringTable;
        this.logSink = logSink;
    }

    public TokenCursor Tokenize()
    {
        // Reserves one slot per three units of GetCount: a count of 300 reserves 100 entries, and
        // the list still grows past that if needed.
        var tokens = new List<Token3>(source.GetCount() / 3);
        while (true)
        {
            var token = ConsumeToken();
            // The sentinel is compared by reference, so only that exact instance ends the loop and
            // it is never added to the list.
            if (ReferenceEquals(token, Token3.Eof))
            {
                break;
            }
            tokens.Add(token);
        }

        // The end-of-input sentinel is not part of the list handed to TokenCursor.Create.
        return TokenCursor.Create(tokens, source);
    }

    private Token3 ConsumeToken()
    {
        // The position is taken before Read, so each handler receives the offset of its token's
        // first character.
        var index = buffer.GetPosition();
        var codePoint = buffer.Read();

        switch (codePoint)
        {
            // Read returns -1 once the input is exhausted.
            case -1:
                return Token3.Eof;
            case '\t':
            case '\n':
            case '\f':
            case '\r':
            case ' ':
                return ConsumeWhitespaceToken(index);
            case '/':
                {
                    var token = ConsumeSlash(index);
                    if (token.Type != TokenKind6.Comment)
                    {
                        return token;
                    }
                    // When comments are dropped, ConsumeToken calls itself to produce the next
                    // token instead, so each consecutive comment adds one level of recursion.
                    if ((flags & TokenizerOptions.KeepComments) != 0)
                    {
                        return token;
                    }
                    return ConsumeToken();
                }
            case '"':
            case '\'':
                return ConsumeString(index, codePoint);
            case '#':
                return ConsumeHash(index);
            case '$':
                return ConsumeDollar(index);
            case '(':
                return ConsumeLeftParenthesis(index);
            case ')':
                return ConsumeRightParenthesis(index);
            case '*':
                return ConsumeAsterisk(index);
            case '+':
                return ConsumePlusSign(index);
            case ',':
                return ConsumeComma(index);
            case '-':
                return ConsumeMinusSign(index);
            case '.':
                return ConsumeDot(index);
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                return ConsumeDigit(index);
            case ':':
                return ConsumeColon(index);
            case ';':
                return ConsumeSemicolon(index);
            case '<':
                return ConsumeLessThan(index);
            case '@':
                return ConsumeAt(index);
            case '[':
                return ConsumeLeftSquareBracket(index);
            case '\\':
                return ConsumeReverseSolidus(index);
            case ']':
                return ConsumeRightSquareBracket(index);
            case '^':
                return ConsumeCaret(index);
            case '{':
                return ConsumeLeftBrace(index);
            case '|':
                return ConsumeVerticalBar(index);
            case '}':
                return ConsumeRightBrace(index);
            case '~':
                return ConsumeTilde(index);
        }

        // Characters with no case above become an identifier when they can start a name, and
        // otherwise a one-character delimiter.
        if (CharClass.IsNameStart(codePoint))
        {
            return ConsumeNameStart(index);
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeSlash(int index)
    {
        // MatchChar consumes the '*' only when it is there; a lone '/' falls through to a
        // delimiter.
        if (buffer.MatchChar('*'))
        {
            var succeeded = ConsumeComment(index);
            // The range runs from the slash to wherever ConsumeComment stopped, which is the end
            // of input for an unterminated comment.
            var range = IntRange5.FromBounds(index, buffer.GetPosition());
            if (!succeeded)
            {
                // An unterminated comment is reported but still returned as a Comment token
                // covering the rest of the input.
                errorSink.VisitStart(TokenKind6.Comment, source.GetRangeByKey(range));
            }
            return new Token3(TokenKind6.Comment, source.GetRangeByKey(range));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    /// <summary>
    /// Consumes as much whitespace as possible, and returns a whitespace token.
    /// </summary>
    private Token3 ConsumeWhitespaceToken(int index)
    {
        buffer.SkipWhitespace();
        var range = IntRange5.FromBounds(index, buffer.GetPosition());
        return new Token3(TokenKind6.Whitespace, source.GetRangeByKey(range));
    }

    private Token3 ConsumeString(int index, int quote)
    {
        // On entry the opening quote has already been read, so startIndex is the first character
        // of the value and index is the quote itself.
        var startIndex = buffer.GetPosition();
        IntRange5 range;
        int b;
        do
        {
            b = buffer.Read();
            if (b == quote)
            {
                // Subtracting one drops the closing quote: for 'ab' at offset 10, startIndex is
                // 11, the position after the closing quote is 14, and the value range is 11 to 13.
                range = IntRange5.FromBounds(startIndex, buffer.GetPosition() - 1);
                // The third argument spans the whole literal including both quotes, while the
                // value excludes them.
                return new Token3(TokenKind6.String, source.GetRangeByKey(range), source.GetSpan(index, buffer.GetPosition()));
            }
            if (b == -1)
            {
                // At end of input there is no closing quote to drop, so the value runs to the end.
                range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
                errorSink.VisitStart(TokenKind6.String, source.GetRangeByKey(range));
                return new Token3(TokenKind6.String, source.GetRangeByKey(range), source.GetSpan(index, buffer.GetPosition()));
            }
            if (CharClass.IsNewLine(b))
            {
                // The newline is stepped back over so the next call turns it into whitespace; the
                // string so far becomes a BadString.
                buffer.Retreat();
                range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
                errorSink.VisitEnd(TokenKind6.Comment, source.GetRangeByKey(range));
                return new Token3(TokenKind6.BadString, source.GetRangeByKey(range), source.GetSpan(index, buffer.GetPosition()));
            }
        }
        while (b != '\\');

        // The loop above exits just after reading a backslash; stepping back lets the escape loop
        // below decode it, and the builder is seeded with the plain text already scanned.
        buffer.Retreat();
        var builder = StringBuilderPool.Rent();
        range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
        builder.Append(source.GetRangeByKey(range).ToText());

        while (true)
        {
            b = buffer.Read();
            if (b == quote)
            {
                // ToString is taken before the builder goes back to the pool, since the pooled
                // builder may be reused.
                string unescaped = stringTable.ResolveName(builder.ToString());
                StringBuilderPool.Return(builder);
                return new Token3(TokenKind6.String, ResolveText(unescaped).Substring(), source.GetSpan(index, buffer.GetPosition()));
            }
            if (b == -1)
            {
                range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
                errorSink.VisitStart(TokenKind6.String, source.GetRangeByKey(range));
                string unescaped = stringTable.ResolveName(builder.ToString());
                StringBuilderPool.Return(builder);
                return new Token3(TokenKind6.String, ResolveText(unescaped).Substring(), source.GetSpan(index, buffer.GetPosition()));
            }
            if (CharClass.IsNewLine(b))
            {
                buffer.Retreat();
                string unescaped = stringTable.ResolveName(builder.ToString());
                StringBuilderPool.Return(builder);
                return new Token3(TokenKind6.BadString, ResolveText(unescaped).Substring(), source.GetSpan(index, buffer.GetPosition()));
            }
            // A backslash before a newline is a line continuation: the newline is consumed and
            // nothing is appended. A backslash at end of input appends nothing, and the next Read
            // returns -1.
            if (b == '\\')
            {
                var j = buffer.Peek();
                if (j != -1)
                {
                    if (CharClass.IsNewLine(j))
                    {
                        buffer.ReadNewLine();
                    }
                    else
                    {
                        AppendCodePoint(builder, ConsumeEscapedCodePoint());
                    }
                }
            }
            else
            {
                builder.Append((char)b);
            }
        }
    }

    private Token3 ConsumeHash(int index)
    {
        var first = buffer.Peek(0);
        var second = buffer.Peek(1);
        // A hash needs a name character or a valid escape right after '#'; otherwise '#' is a
        // plain delimiter.
        if (CharClass.IsNameChar(first) || CharClass.IsValidEscape(first, second))
        {
            // The identifier check uses the three characters after '#' and is done before
            // ConsumeName moves the cursor.
            var isIdentifier = CharClass.StartsIdentifier(first, second, buffer.Peek(2));
            var name = ConsumeName();
            var token = new Token3(TokenKind6.Hash, name, source.GetSpan(index, buffer.GetPosition()));
            if (isIdentifier)
            {
                // Marks hashes whose name could also start an identifier, e.g. #abc, but not #123.
                token.SetRelative();
            }
            return token;
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumePlusSign(int index)
    {
        const int plus = '+';
        // StartsNumber sees the sign plus the next two characters, so "+5" and "+.5" qualify while
        // "+a" does not. Retreat returns the '+' so ConsumeNumber records the sign.
        if (CharClass.StartsNumber(plus, buffer.Peek(0), buffer.Peek(1)))
        {
            buffer.Retreat();
            return ConsumeNumericToken();
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeMinusSign(int index)
    {
        const int minus = '-';
        // The checks run in order: "-5" becomes a number, "-->" a CDC token, and "-x" or "--x" an
        // identifier.
        if (CharClass.StartsNumber(minus, buffer.Peek(0), buffer.Peek(1)))
        {
            buffer.Retreat();
            return ConsumeNumericToken();
        }
        if (buffer.Peek() == minus && buffer.Peek(1) == '>')
        {
            // The first '-' is already consumed; advancing two more covers "->", giving a token of
            // length 3.
            buffer.Advance(2);
            return new Token3(TokenKind6.CDC, source.GetRange(index, 3));
        }
        if (CharClass.StartsIdentifier(minus, buffer.Peek(0), buffer.Peek(1)))
        {
            buffer.Retreat();
            return ConsumeIdentLikeToken();
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeDot(int index)
    {
        // ".5" starts a number and a lone '.' stays a delimiter.
        if (CharClass.StartsNumber('.', buffer.Peek(0), buffer.Peek(1)))
        {
            buffer.Retreat();
            return ConsumeNumericToken();
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeComma(int index)
    {
        return new Token3(TokenKind6.Comma, source.GetRow(index));
    }

    private Token3 ConsumeColon(int index)
    {
        return new Token3(TokenKind6.Colon, source.GetRow(index));
    }

    private Token3 ConsumeSemicolon(int index)
    {
        return new Token3(TokenKind6.Semicolon, source.GetRow(index));
    }

    private Token3 ConsumeLessThan(int index)
    {
        // "<!--" becomes a CDO token: '<' is already read, three more characters are skipped,
        // length 4.
        if (buffer.Peek(0) == '!' && buffer.Peek(1) == '-' && buffer.Peek(2) == '-')
        {
            buffer.Advance(3);
            return new Token3(TokenKind6.CDO, source.GetRange(index, 4));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeAt(int index)
    {
        // The identifier check covers the characters after '@', so "@media" gives a keyword while
        // "@ " or "@1" gives a delimiter.
        if (StartsIdentifier())
        {
            var str = ConsumeName();
            // The value from ConsumeName leaves out the '@'; this slice runs from the '@' to the
            // end of the name.
            var origStr = source.GetRange(index, buffer.GetPosition() - index);
            return new Token3(TokenKind6.AtKeyword, str, origStr);
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeReverseSolidus(int index)
    {
        const int reverseSolidus = '\\';
        // When the backslash and the next character form a valid escape, the backslash is
        // reconsumed so the escape starts an identifier.
        if (CharClass.IsValidEscape(reverseSolidus, buffer.Peek()))
        {
            buffer.Retreat();
            return ConsumeIdentLikeToken();
        }

        // This is a parse error. Return a <delim-token> with its value set to the current
        // input code point.
        var str = source.GetRow(index);
        errorSink.VisitText(str);
        return new Token3(TokenKind6.Delimiter, str);
    }

    private Token3 ConsumeDigit(int index)
    {
        // The digit is reconsumed so ConsumeNumber parses it; index is not needed because
        // ConsumeNumber records its own start.
        buffer.Retreat();
        return ConsumeNumericToken();
    }

    /// <summary>
    /// Reconsume the current input code point, and consume an ident-like token.
    /// </summary>
    private Token3 ConsumeNameStart(int index)
    {
        buffer.Retreat();
        return ConsumeIdentLikeToken();
    }

    private Token3 ConsumeDollar(int index)
    {
        // MatchChar consumes the '=' only when present, so "$=" yields a two-character token and
        // '$' alone a delimiter.
        if (buffer.MatchChar('='))
        {
            return new Token3(TokenKind6.SuffixMatch, source.GetRange(index, 2));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeAsterisk(int index)
    {
        if (buffer.MatchChar('='))
        {
            return new Token3(TokenKind6.SubstringMatch, source.GetRange(index, 2));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeCaret(int index)
    {
        if (buffer.MatchChar('='))
        {
            return new Token3(TokenKind6.PrefixMatch, source.GetRange(index, 2));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeVerticalBar(int index)
    {
        // "|=" is tested before "||", and "|||" yields a Column token followed by a delimiter.
        if (buffer.MatchChar('='))
        {
            return new Token3(TokenKind6.DashMatch, source.GetRange(index, 2));
        }
        if (buffer.MatchChar('|'))
        {
            return new Token3(TokenKind6.Column, source.GetRange(index, 2));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeTilde(int index)
    {
        if (buffer.MatchChar('='))
        {
            return new Token3(TokenKind6.IncludeMatch, source.GetRange(index, 2));
        }

        return new Token3(TokenKind6.Delimiter, source.GetRow(index));
    }

    private Token3 ConsumeLeftParenthesis(int index)
    {
        return OpenBlock(index, TokenKind6.LeftParenthesis);
    }

    private Token3 ConsumeRightParenthesis(int index)
    {
        return CloseBlock(index, TokenKind6.RightParenthesis);
    }

    private Token3 ConsumeLeftBrace(int index)
    {
        return OpenBlock(index, TokenKind6.LeftCurlyBracket);
    }

    private Token3 ConsumeRightBrace(int index)
    {
        return CloseBlock(index, TokenKind6.RightCurlyBracket);
    }

    private Token3 ConsumeLeftSquareBracket(int index)
    {
        return OpenBlock(index, TokenKind6.LeftSquareBracket);
    }

    private Token3 ConsumeRightSquareBracket(int index)
    {
        return CloseBlock(index, TokenKind6.RightSquareBracket);
    }

    private Token3 OpenBlock(int index, TokenKind6 type)
    {
        return OpenBlock(new Token3(type, source.GetRow(index)));
    }

    private Token3 CloseBlock(int index, TokenKind6 type)
    {
        return CloseBlock(new Token3(type, source.GetRow(index)));
    }

    /// <summary>
    /// Every bracket and function token passes through OpenBlock or CloseBlock, which hand the
    /// token back unchanged.
    /// </summary>
    private Token3 OpenBlock(Token3 openToken)
    {
        return openToken;
    }

    private Token3 CloseBlock(Token3 closeToken)
    {
        return closeToken;
    }

    private Token3 ConsumeNumericToken()
    {
        // ConsumeNumber leaves the cursor on the first character after the number, where a unit or
        // '%' may follow.
        var number = ConsumeNumber();
        if (StartsIdentifier())
        {
            var dimensionType = ConsumeName();
            // SetDimension returns the token to keep, so its result replaces number: "12px"
            // becomes 12 with the unit px.
            number = number.SetDimension(dimensionType);
        }
        else if (buffer.Peek() == '%')
        {
            // The '%' slice is taken before Advance, while the position still points at it; "50%"
            // becomes a percentage while "50 %" stays a plain number.
            var percent = source.GetRow(buffer.GetPosition());
            buffer.Advance();
            number.SetPercentage(percent);
        }
        return number;
    }

    private TokenSlice ConsumeName()
    {
        // On entry the cursor is on the first character of the name.
        var startIndex = buffer.GetPosition();
        IntRange5 range;
        int codePoint;
        do
        {
            codePoint = buffer.Read();
        }
        while (CharClass.IsNameChar(codePoint));

        // The loop has read one code point past the name; if that is a backslash forming a valid
        // escape, the slow path below decodes it.
        if (CharClass.IsValidEscape(codePoint, buffer.Peek()))
        {
            buffer.Retreat();
        }
        else
        {
            // At end of input nothing extra was consumed, so there is nothing to step back over.
            if (codePoint == -1)
            {
                range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
                return source.GetRangeByKey(range);
            }
            // Returns the stopping character to the input so the next token starts with it.
            buffer.Retreat();
            range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
            return source.GetRangeByKey(range);
        }

        // The builder starts with the plain part already scanned, e.g. "ab" for "ab\63", and the
        // escape adds 'c'.
        var builder = StringBuilderPool.Rent();
        range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
        builder.Append(source.GetRangeByKey(range).ToText());
        while (true)
        {
            codePoint = buffer.Read();
            if (CharClass.IsNameChar(codePoint))
            {
                builder.Append((char)codePoint);
            }
            else
            {
                // The backslash has already been read; IsValidEscape checks it together with the
                // peeked character, and decoding starts right after the backslash.
                if (!CharClass.IsValidEscape(codePoint, buffer.Peek()))
                {
                    break;
                }
                AppendCodePoint(builder, ConsumeEscapedCodePoint());
            }
        }

        // The character that ended the name is put back unless the input ran out.
        if (codePoint != -1)
        {
            buffer.Retreat();
        }
        string unescaped = stringTable.ResolveName(builder.ToString());
        StringBuilderPool.Return(builder);
        return ResolveText(unescaped).Substring();
    }

    private bool ConsumeComment(int index)
    {
        const int asterisk = '*';
        const int slash = '/';
        var codePoint = buffer.Read();
        while (true)
        {
            if (codePoint == -1)
            {
                return false;
            }
            if (codePoint == asterisk)
            {
                codePoint = buffer.Read();
                if (codePoint != slash)
                {
                    continue;
                }
                return true;
            }
            codePoint = buffer.Read();
        }
    }

    private Token3 ConsumeNumber()
    {
        var index = buffer.GetPosition();
        var type = default(Token3.NumberFlags);
        var sign = default(Token3.NumberFlags);

        // An optional leading sign is recorded and skipped before the digits.
        var codePoint = buffer.Peek();
        if (codePoint == '+')
        {
            sign = Token3.NumberFlags.PlusSign;
            buffer.Advance();
        }
        else if (codePoint == '-')
        {
            sign = Token3.NumberFlags.MinusSign;
            buffer.Advance();
        }

        // ReadDigits may consume no digits at all, as in ".5", where the fraction branch below
        // does the work.
        buffer.ReadDigits();
        codePoint = buffer.Peek();
        // A dot counts as a fraction only when a digit follows, so "1." leaves the dot for the
        // next token.
        if (codePoint == '.' && CharClass.IsDigit(buffer.Peek(1)))
        {
            buffer.Advance();
            buffer.ReadDigits();
            type = Token3.NumberFlags.Number;
            codePoint = buffer.Peek();
        }

        // An exponent is taken only when 'e' or 'E' is followed by a digit or by a sign and a
        // digit; in "7em" the 'e' is left for ConsumeNumericToken to read as a unit.
        if ('E' == codePoint || 'e' == codePoint)
        {
            codePoint = buffer.Peek(1);
            if (CharClass.IsDigit(codePoint))
            {
                buffer.Advance();
                buffer.ReadDigits();
                // type stays default for integers and becomes Number as soon as a fraction or
                // exponent is read: "1.5e3" parses to 1500 with type Number.
                type = Token3.NumberFlags.Number;
            }
            else if (codePoint == '+' || codePoint == '-')
            {
                if (CharClass.IsDigit(buffer.Peek(2)))
                {
                    buffer.Advance(2);
                    buffer.ReadDigits();
                    type = Token3.NumberFlags.Number;
                }
            }
        }

        var token = source.GetSpan(index, buffer.GetPosition());
        // The exact text scanned, including any sign, is parsed with NumberStyles.Any and
        // Resources2.Culture.
        var resultNum = double.Parse(token.ToText(), NumberStyles.Any, Resources2.Culture);
        if (type == default(Token3.NumberFlags))
        {
            // Integer values are clamped to the int range, so "99999999999" becomes 2147483647;
            // values with a fraction or exponent keep the full double.
            if (resultNum < int.MinValue)
            {
                resultNum = int.MinValue;
            }
            else if (resultNum > int.MaxValue)
            {
                resultNum = int.MaxValue;
            }
        }

        var token2 = new Token3(TokenKind6.Number, resultNum, token);
        // The sign and the integer-or-not kind are recorded as separate flags on the token.
        token2.AddFlag(sign);
        token2.AddMode(type);
        return token2;
    }

    /// <summary>
    /// https://www.w3.org/TR/css-syntax-3/#consume-an-ident-like-token
    /// </summary>
    private Token3 ConsumeIdentLikeToken()
    {
        var name = ConsumeName();

        // MatchChar consumes '(' only when it follows the name directly, so a name then a space
        // then '(' stays a plain identifier.
        if (buffer.MatchChar('('))
        {
            // This one special name, compared ignoring case, has its parenthesized argument read
            // as a URL rather than opening a function.
            if (name.EqualsIgnoreCase(StringDecoder2.GetString(1580438103)))
            {
                buffer.SkipWhitespace();
                var codePoint = buffer.Peek();
                if (codePoint == '"' || codePoint == '\'')
                {
                    var index = buffer.GetPosition();
                    // index is the quote's position, and the quote is skipped because
                    // ConsumeString expects to start just after it.
                    buffer.Advance();
                    var token = ConsumeString(index, codePoint);
                    if (token.Type == TokenKind6.BadString)
                    {
                        // A string broken by a newline makes the whole construct bad; the rest up
                        // to ')' or end of input is skipped.
                        ConsumeBadUrl();
                        return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
                    }
                    // The closing parenthesis must come right after the string; anything else,
                    // including a space, leads to BadUrl.
                    if (buffer.Peek() == ')')
                    {
                        buffer.Advance();
                        return new Token3(TokenKind6.Url, token.GetBaseValue(), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
                    }
                    ConsumeBadUrl();
                    return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
                }

                // Without a quote the argument is read as an unquoted URL, whitespace already
                // skipped.
                return ConsumeUrl(name);
            }

            // A Function token's source slice runs from the name's start through the '('.
            var range = IntRange5.FromBounds(name.GetSpan().Start(), buffer.GetPosition());
            return OpenBlock(new Token3(TokenKind6.Function, name, source.GetRangeByKey(range)));
        }

        // A plain identifier carries only its name slice.
        return new Token3(TokenKind6.Ident, name);
    }

    /// <summary>
    /// Consume an unquoted url
    /// </summary>
    private Token3 ConsumeUrl(TokenSlice name)
    {
        buffer.SkipWhitespace();
        // The value starts at the first non-whitespace character after '('.
        var index = buffer.GetPosition();
        int codePoint;
        TokenSlice sourceString;
        do
        {
            codePoint = buffer.Read();
            if (codePoint == ')')
            {
                // The value stops before ')': for an argument "a.png)" the value is "a.png", and
                // the second slice covers the name through ')'.
                return new Token3(TokenKind6.Url, source.GetSpan(index, buffer.GetPosition() - 1), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
            }
            if (codePoint == -1)
            {
                // Unterminated: reported, and the value runs to the end of input.
                sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                errorSink.VisitStart(TokenKind6.Url, sourceString);
                return new Token3(TokenKind6.Url, source.GetSpan(index, buffer.GetPosition()), sourceString);
            }
            if (CharClass.IsWhitespace(codePoint))
            {
                // endIndex marks where trailing whitespace began, so "a.png  )" still yields
                // "a.png".
                var endIndex = buffer.GetPosition() - 1;
                buffer.SkipWhitespace();
                codePoint = buffer.Peek();
                if (codePoint == ')')
                {
                    buffer.Advance();
                    sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                    return new Token3(TokenKind6.Url, source.GetSpan(index, endIndex), sourceString);
                }
                if (codePoint == -1)
                {
                    sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                    errorSink.VisitStart(TokenKind6.Url, sourceString);
                    return new Token3(TokenKind6.Url, source.GetSpan(index, endIndex), sourceString);
                }
                // Whitespace is allowed only before ')'; any other character after it makes the
                // URL bad.
                ConsumeBadUrl();
                return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
            }
            // Quotes, '(' and non-printable characters make the URL bad; ConsumeBadUrl skips to
            // ')' or end of input.
            if (codePoint == '"' || codePoint == '\'' || codePoint == '(' || CharClass.IsNonPrintable(codePoint))
            {
                // Bad url token.
                ConsumeBadUrl();
                return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
            }
        }
        while (codePoint != '\\');

        // The loop exits only after reading a backslash; a valid escape is reconsumed for the slow
        // path, anything else makes the URL bad.
        if (CharClass.IsValidEscape(codePoint, buffer.Peek()))
        {
            buffer.Retreat();
        }
        else
        {
            ConsumeBadUrl();
            return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), source.GetSpan(name.GetSpan().Start(), buffer.GetPosition()));
        }

        // The builder is seeded with the plain text scanned before the backslash.
        var builder = StringBuilderPool.Rent();
        var range = IntRange5.FromBounds(index, buffer.GetPosition());
        builder.Append(source.GetRangeByKey(range).ToText());

        while (true)
        {
            codePoint = buffer.Read();
            if (codePoint == ')')
            {
                var text = ResolveText(stringTable.ResolveName(builder.ToString()));
                StringBuilderPool.Return(builder);
                sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                return new Token3(TokenKind6.Url, text.Substring(), sourceString);
            }
            if (codePoint == -1)
            {
                var text = ResolveText(stringTable.ResolveName(builder.ToString()));
                StringBuilderPool.Return(builder);
                sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                errorSink.VisitStart(TokenKind6.Url, sourceString);
                return new Token3(TokenKind6.Url, text.Substring(), sourceString);
            }
            // The same trailing-whitespace rule as the fast path applies, with the decoded text
            // already in the builder.
            if (CharClass.IsWhitespace(codePoint))
            {
                buffer.SkipWhitespace();
                codePoint = buffer.Peek();
                if (codePoint == ')')
                {
                    buffer.Advance();
                    var text = ResolveText(stringTable.ResolveName(builder.ToString()));
                    StringBuilderPool.Return(builder);
                    sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                    return new Token3(TokenKind6.Url, text.Substring(), sourceString);
                }
                if (codePoint == -1)
                {
                    var text = ResolveText(stringTable.ResolveName(builder.ToString()));
                    StringBuilderPool.Return(builder);
                    sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                    errorSink.VisitStart(TokenKind6.Url, sourceString);
                    return new Token3(TokenKind6.Url, text.Substring(), sourceString);
                }
                ConsumeBadUrl();
                StringBuilderPool.Return(builder);
                sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), sourceString);
            }
            if (codePoint == '"' || codePoint == '\'' || codePoint == '(' || CharClass.IsNonPrintable(codePoint))
            {
                ConsumeBadUrl();
                StringBuilderPool.Return(builder);
                sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), sourceString);
            }
            if (codePoint == '\\')
            {
                // codePoint is the backslash itself here, so only the peeked character decides
                // whether the escape is valid.
                if (CharClass.IsValidEscape(codePoint, buffer.Peek()))
                {
                    AppendCodePoint(builder, ConsumeEscapedCodePoint());
                    continue;
                }
                ConsumeBadUrl();
                StringBuilderPool.Return(builder);
                sourceString = source.GetSpan(name.GetSpan().Start(), buffer.GetPosition());
                return new Token3(TokenKind6.BadUrl, source.GetSpan(index, buffer.GetPosition()), sourceString);
            }
            builder.Append((char)codePoint);
        }
    }

    private int ConsumeEscapedCodePoint()
    {
        // Called just after a backslash; startIndex is the first character of the escape.
        var startIndex = buffer.GetPosition();
        var value = buffer.Read();
        if (CharClass.IsHexDigit(value))
        {
            const int MaximumSize = 6;
            // The first hex digit was read above, so this loop adds at most five more: for
            // "1234567" it takes "123456" and leaves '7'.
            for (var i = 1; i < MaximumSize; i++)
            {
                value = buffer.Peek();
                if (!CharClass.IsHexDigit(value))
                {
                    break;
                }
                buffer.Advance();
            }

            // The range is fixed before ReadNewLine runs, so only the hex digits are parsed.
            var range = IntRange5.FromBounds(startIndex, buffer.GetPosition());
            buffer.ReadNewLine();
            value = int.Parse(source.GetRangeByKey(range).ToText(), NumberStyles.HexNumber);

            const int Max = 0x10ffff;
            // Zero, surrogate values and anything above 0x10FFFF become the replacement character
            // 0xFFFD; "41" gives 65.
            if (value == 0 || CharClass.IsSurrogate(value) || value > Max)
            {
                return 0xfffd;
            }
            return value;
        }
        // A backslash at end of input yields 0xFFFD; any other non-hex character stands for
        // itself.
        if (value == -1)
        {
            return 0xfffd;
        }

        return value;
    }

    private bool StartsIdentifier()
    {
        return CharClass.StartsIdentifier(buffer.Peek(0), buffer.Peek(1), buffer.Peek(2));
    }

    /// <summary>
    /// Consumes the remnants of a bad url.
    /// </summary>
    private void ConsumeBadUrl()
    {
        // Skips to ')' or end of input; escapes are decoded and discarded so an escaped ')' does
        // not end the skip.
        while (true)
        {
            var codePoint = buffer.Read();
            if (codePoint == ')' || codePoint == -1)
            {
                return;
            }
            if (CharClass.IsValidEscape(codePoint, buffer.Peek()))
            {
                ConsumeEscapedCodePoint();
            }
        }
    }

    private NullableText ResolveText(string text)
    {
        return stringTable.ResolveKind(text);
    }

    private static void AppendCodePoint(StringBuilder builder, int codePoint)
    {
        // Values above 0xFFFF are written as a surrogate pair: 0x1F600 appends two chars, while
        // 0x41 appends one.
        if (codePoint > 0xFFFF)
        {
            builder.Append(char.ConvertFromUtf32(codePoint));
        }
        else
        {
            builder.Append((char)codePoint);
        }
    }

    public void Dispose()
    {
        // The null check makes a second Dispose do nothing; no tokenizing call may run after the
        // first.
        if (buffer != null)
        {
            buffer.Dispose();
            buffer = null;
        }
    }
}

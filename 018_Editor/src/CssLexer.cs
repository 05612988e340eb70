/*
 * Low-level CSS token readers that all advance a shared StringScanner. ReadEscape decodes one
 * escape and expects the scanner to sit just after the character that introduces it.
 * ReadIdentifier gathers name characters and escapes. ReadNumeric consumes a signed number with an
 * optional fraction and exponent. SkipToCloseParen discards input up to a closing parenthesis.
 * Each reader stops just past what it consumed, rewinding one character when it reads too far, so
 * callers can chain readers on the same scanner. ReadIdentifier and SkipToCloseParen both hand
 * escapes to ReadEscape.
 */
using System;
using System.Globalization;
using System.Text;

internal static class CssLexer
{
    internal static char ReadEscape(StringScanner scanner)
    {
        var first = scanner.Read();
        switch (first)
        {
            case '\uFFFF':
                return '\uFFFD';
            default:
                {
                    if (!CharClassifier.IsHexDigit(first))
                    {
                        return first;
                    }
                    StringBuilder stringBuilder = StringBuilderPool.AcquireSized(10);
                    stringBuilder.Append(first);
                    // Up to five more hex digits follow the first, for six in all. The first
                    // non-hex character is pushed back with Rewind.
                    for (int count = 1; count <= 5; count++)
                    {
                        var c = scanner.Read();
                        if (CharClassifier.IsHexDigit(c))
                        {
                            stringBuilder.Append(c);
                            continue;
                        }
                        scanner.Rewind(1);
                        break;
                    }
                    // One whitespace character after the hex digits belongs to the escape and is
                    // consumed. For input '41 x' the digits give 0x41, the space is eaten, and 'A'
                    // is returned with the scanner at 'x'.
                    if (CharClassifier.IsWhitespace(scanner.Peek()))
                    {
                        _ = scanner.Read();
                    }
                    var codePoint = uint.Parse(stringBuilder.ToString(), NumberStyles.AllowHexSpecifier);
                    // Zero, values above 0x10FFFF and the surrogate range 0xD800 to 0xDFFF all
                    // become U+FFFD.
                    if (codePoint == 0 || codePoint > 1114111 || codePoint >= 55296 && codePoint <= 57343)
                    {
                        return '\uFFFD';
                    }
                    return (char)codePoint;
                }
        }
    }

    internal static string ReadIdentifier(StringScanner scanner)
    {
        StringBuilder stringBuilder = StringBuilderPool.Acquire();
        while (true)
        {
            // Name characters are appended as they are. A character that forms a valid escape
            // together with the next one is replaced by its decoded value.
            var nextChar = scanner.Read();
            if (CharClassifier.IsNameChar(nextChar))
            {
                stringBuilder.Append(nextChar);
            }
            else
            {
                if (!CssCharacters.IsValidEscape(nextChar, scanner.Peek()))
                {
                    // Any other character is pushed back, so the caller sees it as the next
                    // character.
                    scanner.Rewind(1);
                    break;
                }
                var c = ReadEscape(scanner);
                stringBuilder.Append(c);
            }
            if (scanner.AtEnd())
            {
                break;
            }
        }
        return StringBuilderPool.Release(stringBuilder);
    }

    internal static NumericValue ReadNumeric(StringScanner scanner)
    {
        TextSpan span;
        bool isInteger;
        NumericValue.SignKind numberSign;
        // Offset is the index just before the first character read, so the span built later starts
        // at offset + 1 and includes any sign.
        int offset = scanner.PreviousIndex();
        isInteger = true;
        numberSign = NumericValue.SignKind.Absent;
        // A leading '+' or '-' is recorded in numberSign and also stays in the parsed text.
        char c = scanner.Peek();
        switch (c)
        {
            case '+':
                numberSign = NumericValue.SignKind.Plus;
                _ = scanner.Read();
                break;
            case '-':
                numberSign = NumericValue.SignKind.Minus;
                _ = scanner.Read();
                break;
        }
        var peekChar = scanner.Peek();
        while (CharClassifier.IsDigit(peekChar))
        {
            _ = scanner.Read();
            peekChar = scanner.Peek();
        }
        var peekChar2 = scanner.PeekAt(1);
        var c2 = scanner.PeekAt(2);
        // The fraction is taken only when the dot is followed by a digit; otherwise the dot is
        // left unread.
        if (peekChar2 == '.' && CharClassifier.IsDigit(c2))
        {
            scanner.Skip(2);
            isInteger = false;
            var peekChar3 = scanner.Peek();
            while (CharClassifier.IsDigit(peekChar3))
            {
                _ = scanner.Read();
                peekChar3 = scanner.Peek();
            }
        }
        var peekChar4 = scanner.PeekAt(1);
        var peekChar5 = scanner.PeekAt(2);
        var peekChar6 = scanner.PeekAt(3);
        // An exponent needs a digit right after 'e' or 'E', optionally after a sign. Otherwise
        // nothing is consumed, so in '10em' the 'em' remains for whatever reads next.
        if (peekChar4 == 'E' || peekChar4 == 'e')
        {
            if ((peekChar5 == '-' || peekChar5 == '+') && CharClassifier.IsDigit(peekChar6))
            {
                scanner.Skip(3);
                isInteger = false;
            }
            else if (CharClassifier.IsDigit(peekChar5))
            {
                scanner.Skip(2);
                isInteger = false;
            }
            var peekChar7 = scanner.Peek();
            while (CharClassifier.IsDigit(peekChar7))
            {
                _ = scanner.Read();
                peekChar7 = scanner.Peek();
            }
        }
        span = TextSpan.FromBounds(scanner.Source(), offset + 1, scanner.PreviousIndex());
        // Example: '-12' stays integral and parses to -12, while '1.5e3' clears isInteger and
        // parses as the float 1500. An integer too large for int makes TryParse fail, and the
        // method throws.
        if (isInteger)
        {
            if (int.TryParse(span.Value(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result))
            {
                return NumericValue.Create(result, span, numberSign);
            }
            throw new InvalidOperationException(string.Format(StringResolver.Get(-1069035410), span.Value()));
        }
        if (float.TryParse(span.Value(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result2))
        {
            return NumericValue.CreateFloat(result2, span, numberSign);
        }
        throw new InvalidOperationException(string.Format(StringResolver.Get(-1069035460), span.Value()));
    }

    internal static void SkipToCloseParen(StringScanner scanner)
    {
        // Returns at once when the scanner is already exhausted.
        if (scanner.AtEnd())
        {
            return;
        }
        var c = scanner.Read();
        while (!scanner.AtEnd())
        {
            switch (c)
            {
                case ')':
                case '\uFFFF':
                    return;
                default:
                    {
                        if (CssCharacters.IsValidEscape(c, scanner.PeekAt(1)))
                        {
                            ReadEscape(scanner);
                            c = scanner.Read();
                        }
                        else
                        {
                            c = scanner.Read();
                        }
                        break;
                    }
            }
        }
    }
}

using System;
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Web;
using Path = System.IO.Path;

#pragma warning disable CS1574

/// <summary>
/// Immutable lexer token. The payload's type depends on Kind: a string for text and identifiers, a
/// boxed double or BigInteger for numbers, or a TokenPayload wrapper for regex and template tokens.
/// </summary>
[StructLayout(LayoutKind.Auto)]
internal struct ParseToken
{
    internal readonly object Payload;

    public readonly TokenKind2 Kind;

    internal readonly TokenFlags Flags;

    public readonly int Start;

    public readonly int End;

    public readonly int Line;

    public readonly int Column;

    internal ParseToken(TokenKind2 valueType, object value, int valueStart, int valueEnd, int valueLine,
                        int valueColumn,
                        TokenFlags flags = TokenFlags.None)
    {
        Kind = valueType;
        Payload = value;
        Flags = flags;
        Start = valueStart;
        End = valueEnd;
        Line = valueLine;
        Column = valueColumn;
    }

    internal static ParseToken CreateToken(TokenKind2 valueType, object value, int valueStart, int valueEnd,
                                           int valueLine,
                                           int valueColumn)
    {
        return new ParseToken(valueType, value, valueStart, valueEnd, valueLine, valueColumn);
    }

    internal static ParseToken CreateText(string value, TokenFlags flags, int valueStart, int valueEnd,
                                          int valueLine,
                                          int valueColumn)
    {
        return new ParseToken(TokenKind2.StringLiteral, value, valueStart, valueEnd, valueLine,
                              valueColumn, flags);
    }

    internal static ParseToken CreateRegex(RegexPattern pattern, RegexFlagSet regexFlags, int valueStart, int valueEnd,
                                           int valueLine,
                                           int valueColumn)
    {
        var payload = new RegexPayload(pattern, regexFlags);
        return new ParseToken(TokenKind2.RegularExpression, payload, valueStart, valueEnd, valueLine, valueColumn);
    }

    internal static ParseToken CreateNumber(double value, bool octal, int valueStart, int valueEnd,
                                            int valueLine,
                                            int valueColumn)
    {
        // The only flag set here is Octal, and only for octal literals.
        TokenFlags flags = octal ? TokenFlags.Octal : TokenFlags.None;
        return new ParseToken(TokenKind2.NumericLiteral, value, valueStart, valueEnd, valueLine, valueColumn,
                              flags);
    }

    internal static ParseToken CreateBigInteger(BigInteger bigIntegerValue, int valueStart, int valueEnd, int valueLine,
                                                int valueColumn)
    {
        return new ParseToken(TokenKind2.BigIntLiteral, bigIntegerValue, valueStart, valueEnd, valueLine,
                              valueColumn);
    }

    internal static ParseToken CreateNull(int valueStart, int valueLine, int valueColumn)
    {
        // This token has zero length: Start and End both equal valueStart, and the payload is
        // null.
        return new ParseToken(TokenKind2.EOF, null, valueStart, valueStart,
                              valueLine, valueColumn);
    }

    internal static ParseToken CreateIdentifier(string value, int valueStart, int valueEnd, int valueLine,
                                                int valueColumn)
    {
        return new ParseToken(TokenKind2.Identifier, value, valueStart, valueEnd, valueLine, valueColumn);
    }

    internal static ParseToken CreateTemplate(string value, string text, bool quoted, bool raw, char delimiter,
                                              int valueStart, int valueEnd, int valueLine, int valueColumn)
    {
        // The template's value becomes the wrapped payload. Text, delimiter and the quoted and raw
        // bits stay beside it.
        var payload = new TemplatePayload(value, text, delimiter, quoted, raw);
        return new ParseToken(TokenKind2.Template, payload, valueStart, valueEnd, valueLine, valueColumn);
    }

    public bool IsFlagSet()
    {
        // Exact comparison, so this is false if Octal is combined with any other flag.
        return Flags == TokenFlags.Octal;
    }

    public object GetValue()
    {
        // Wrapped kinds return their inner value rather than the wrapper. An Extension token must
        // also carry a TokenPayload, or the cast throws.
        if (Kind == TokenKind2.RegularExpression)
        {
            return UnwrapPayload(this);
        }
        if (Kind == TokenKind2.Template)
        {
            return UnwrapPayload(this);
        }
        if (Kind == TokenKind2.Extension)
        {
            return UnwrapPayload(this);
        }
        return Payload;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static object UnwrapPayload(ParseToken token)
    {
        return ((TokenPayload) token.Payload).GetPayload();
    }

    internal char GetTemplateChar()
    {
        // The template and regex accessors return defaults for other kinds instead of throwing.
        if (Kind != TokenKind2.Template)
        {
            return '\0';
        }
        return ((TemplatePayload) Payload).GetDelimiter();
    }

    public bool IsQuotedTemplate()
    {
        if (Kind != TokenKind2.Template)
        {
            return false;
        }
        return ((TemplatePayload) Payload).IsQuoted();
    }

    public bool IsRawTemplate()
    {
        if (Kind != TokenKind2.Template)
        {
            return false;
        }
        return ((TemplatePayload) Payload).IsRaw();
    }

    public string GetTemplateText()
    {
        if (Kind != TokenKind2.Template)
        {
            return null;
        }
        return ((TemplatePayload) Payload).GetText();
    }

    public RegexPattern GetPattern()
    {
        if (Kind != TokenKind2.RegularExpression)
        {
            return default(RegexPattern);
        }
        return ((RegexPayload) Payload).GetPattern();
    }

    public RegexFlagSet GetRegexFlags()
    {
        if (Kind != TokenKind2.RegularExpression)
        {
            return null;
        }
        return ((RegexPayload) Payload).GetFlags();
    }

    internal ParseToken WithKind(TokenKind2 valueType)
    {
        // Changes only the kind. Payload, flags and position are kept, so the payload must still
        // suit the new kind.
        return new ParseToken(valueType, Payload, Start, End, Line, Column, Flags);
    }

    internal bool IsLengthMismatch(string text)
    {
        // The span is End minus Start. With Start 4 and End 9 the span is 5, so "abcde" matches
        // and "abcd" does not.
        return text.Length != End - Start;
    }

    internal abstract class TokenPayload
    {
        private object payload;

        protected TokenPayload(object args)
        {
            SetPayload(args);
        }

        public object GetPayload()
        {
            return payload;
        }

        private void SetPayload(object value)
        {
            payload = value;
        }
    }

    private sealed class TemplatePayload : TokenPayload
    {
        private string text;

        private char delimiter;

        private bool quoted;

        private bool raw;

        public TemplatePayload(object expression, string text, char delim, bool quoted, bool raw) : base(
                                                                                                       expression)
        {
            SetDelimiter(delim);
            SetQuoted(quoted);
            SetRaw(raw);
            SetText(text);
        }

        public string GetText()
        {
            return text;
        }

        private void SetText(string value)
        {
            text = value;
        }

        public char GetDelimiter()
        {
            return delimiter;
        }

        private void SetDelimiter(char value)
        {
            delimiter = value;
        }

        public bool IsQuoted()
        {
            return quoted;
        }

        private void SetQuoted(bool value)
        {
            quoted = value;
        }

        public bool IsRaw()
        {
            return raw;
        }

        private void SetRaw(bool value)
        {
            raw = value;
        }
    }

    private sealed class RegexPayload : TokenPayload
    {
        private RegexPattern pattern;

        private RegexFlagSet flags;

        /// <summary>
        /// The unwrapped value is pattern.ToValue(), taken once at creation; the pattern itself is
        /// kept for GetPattern.
        /// </summary>
        public RegexPayload(RegexPattern pattern, RegexFlagSet flags) : base(pattern.ToValue())
        {
            SetFlags(flags);
            SetPattern(pattern);
        }

        public RegexPattern GetPattern()
        {
            return pattern;
        }

        private void SetPattern(RegexPattern value)
        {
            pattern = value;
        }

        public RegexFlagSet GetFlags()
        {
            return flags;
        }

        private void SetFlags(RegexFlagSet value)
        {
            flags = value;
        }
    }
}

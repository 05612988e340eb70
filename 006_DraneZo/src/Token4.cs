/*
 * Represents a lexed token as an immutable struct holding its kind, a boxed value, quote flags and
 * its source span, line and column. Factory methods build each kind. Regular-expression and
 * template tokens wrap their data in private Payload subclasses that carry the extra fields.
 * GetValue unwraps a payload for the kinds that use one, and the typed accessors cast Value only
 * after checking Kind, so a mismatched kind yields a default instead of a cast failure.
 */
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Auto layout lets the runtime reorder the fields, since the struct is never marshalled by layout.
/// </summary>
[StructLayout(LayoutKind.Auto)]
internal struct Token4
{
    /// <summary>
    /// This holds the raw value for plain kinds and a Payload for regex, template and extension
    /// tokens, so read it through GetValue rather than directly.
    /// </summary>
    internal readonly object Value;

    public readonly TokenKind4 Kind;

    /// <summary>
    /// For string tokens this holds the quote kind, while number tokens reuse QuoteKind.Single as a
    /// boolean flag.
    /// </summary>
    internal readonly QuoteKind Flags;

    public readonly int Start;

    public readonly int End;

    public readonly int Line;

    public readonly int Column;

    internal Token4(TokenKind4 kind, object value, int start, int end, int line, int column, QuoteKind flags = default)
    {
        Kind = kind;
        Value = value;
        Flags = flags;
        Start = start;
        End = end;
        Line = line;
        Column = column;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Token4 Create(TokenKind4 kind, object value, int start, int end, int line, int column)
    {
        return new Token4(kind, value, start, end, line, column);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateString(string value, QuoteKind quote, int start, int end, int line, int column)
    {
        return new Token4(TokenKind4.StringLiteral, value, start, end, line, column, quote);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateRegex(SearchPattern pattern, NamePair options, int start, int end, int line, int column)
    {
        var payload = new RegexPayload(pattern, options);
        return new Token4(TokenKind4.RegularExpression, payload, start, end, line, column);
    }

    /// <summary>
    /// The bool is stored as QuoteKind.Single in Flags, which IsFlagged reads back.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateNumber(double value, bool isFlagged, int start, int end, int line, int column)
    {
        var flags = isFlagged ? QuoteKind.Single : default(QuoteKind);
        return new Token4(TokenKind4.NumericLiteral, value, start, end, line, column, flags);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateBigInt(BigInteger value, int start, int end, int line, int column)
    {
        return new Token4(TokenKind4.BigIntLiteral, value, start, end, line, column);
    }

    /// <summary>
    /// A null token has zero length, because Start and End are both set to start.
    /// </summary>
    internal static Token4 CreateNull(int start, int line, int column)
    {
        return new Token4(TokenKind4.NullLiteral, null, start, start, line, column);
    }

    internal static Token4 CreateIdentifier(string value, int start, int end, int line, int column)
    {
        return new Token4(TokenKind4.Identifier, value, start, end, line, column);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static Token4 CreateTemplate(string value, string text, bool isCooked, bool isTail, char delimiter, int start, int end, int line, int column)
    {
        var payload = new TemplatePayload(value, text, delimiter, isCooked, isTail);
        return new Token4(TokenKind4.Template, payload, start, end, line, column);
    }

    /// <summary>
    /// A string token quoted with QuoteKind.Single also reports true, since only Flags is compared.
    /// </summary>
    internal bool IsFlagged()
    {
        return Flags == QuoteKind.Single;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal object GetValue()
    {
        // For a regex token, GetValue returns the object from pattern.GetRegex() captured at
        // construction, not the SearchPattern itself.
        if (Kind == TokenKind4.RegularExpression || Kind == TokenKind4.Template || Kind == TokenKind4.Extension)
            return GetPayloadData(this);

        return Value;
    }

    /// <summary>
    /// The payload cast is kept out of line so the inlined GetValue stays small.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static private object GetPayloadData(Token4 token)
    {
        return ((Payload)token.Value).GetData();
    }

    /// <summary>
    /// '\0' signals a non-template token.
    /// </summary>
    internal char GetTemplateDelimiter()
    {
        if (Kind != TokenKind4.Template)
            return '\0';

        return ((TemplatePayload)this.Value).GetDelimiter();
    }

    internal bool IsTemplateCooked()
    {
        if (Kind != TokenKind4.Template)
            return false;

        return ((TemplatePayload)this.Value).GetIsCooked();
    }

    internal bool IsTemplateTail()
    {
        if (Kind != TokenKind4.Template)
            return false;

        return ((TemplatePayload)this.Value).GetIsTail();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal string GetTemplateText()
    {
        if (Kind != TokenKind4.Template)
            return null;

        return ((TemplatePayload)this.Value).GetText();
    }

    /// <summary>
    /// This returns default(SearchPattern) for other kinds, which may differ from null if
    /// SearchPattern is a struct.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal SearchPattern GetRegexPattern()
    {
        if (Kind != TokenKind4.RegularExpression)
            return default;

        return ((RegexPayload)this.Value).GetPattern();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal NamePair GetRegexOptions()
    {
        if (Kind != TokenKind4.RegularExpression)
            return null;

        return ((RegexPayload)this.Value).GetOptions();
    }

    /// <summary>
    /// Only Kind changes. The value, payload, span and flags are carried over unchanged.
    /// </summary>
    internal Token4 WithKind(TokenKind4 newKind)
    {
        return new Token4(newKind, this.Value, this.Start, this.End, this.Line, this.Column, this.Flags);
    }

    internal bool MatchesText(string str)
    {
        return str.Length != this.End - Start;
    }

    private sealed class RegexPayload : Payload
    {
        private SearchPattern pattern;

        private NamePair options;

        /// <summary>
        /// The base stores the regex from pattern.GetRegex() as the payload data, while the pattern
        /// and options are kept separately for GetRegexPattern and GetRegexOptions.
        /// </summary>
        public RegexPayload(SearchPattern pattern, NamePair options) : base(pattern.GetRegex())
        {
            this.SetOptions(options);
            this.SetPattern(pattern);
        }

        public SearchPattern GetPattern()
        {
            return this.pattern;
        }

        private void SetPattern(SearchPattern pattern)
        {
            this.pattern = pattern;
        }

        public NamePair GetOptions()
        {
            return this.options;
        }

        private void SetOptions(NamePair options)
        {
            this.options = options;
        }
    }

    private sealed class TemplatePayload : Payload
    {
        private string text;

        private char delimiter;

        private bool isCooked;

        private bool isTail;

        public TemplatePayload(object value, string text, char delimiter, bool isCooked, bool isTail) : base(value)
        {
            this.SetDelimiter(delimiter);
            this.SetIsCooked(isCooked);
            this.SetIsTail(isTail);
            this.SetText(text);
        }

        public string GetText()
        {
            return this.text;
        }

        private void SetText(string text)
        {
            this.text = text;
        }

        public char GetDelimiter()
        {
            return this.delimiter;
        }

        private void SetDelimiter(char delimiter)
        {
            this.delimiter = delimiter;
        }

        public bool GetIsCooked()
        {
            return this.isCooked;
        }

        private void SetIsCooked(bool isCooked)
        {
            this.isCooked = isCooked;
        }

        public bool GetIsTail()
        {
            return this.isTail;
        }

        private void SetIsTail(bool isTail)
        {
            this.isTail = isTail;
        }
    }

    /// <summary>
    /// The shared base for token payloads stores the object that Token4.GetValue returns.
    /// Subclasses add kind-specific fields that are set once in their constructors.
    /// </summary>
    internal abstract class Payload
    {
        private object data;

        protected Payload(object data)
        {
            this.SetData(data);
        }

        public object GetData()
        {
            return this.data;
        }

        private void SetData(object data)
        {
            this.data = data;
        }
    }
}

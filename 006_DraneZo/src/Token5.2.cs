/*
 * Represents one lexer token as an immutable struct holding its kind, source span, line, column,
 * an option flag and a payload object. The static factories fix the kind for each literal type.
 * Regular-expression and template tokens wrap their payload in a nested TokenData subclass that
 * carries extra fields. GetValue unwraps that payload, while the other accessors check Kind first
 * and return a neutral value when it does not match.
 */
using System.Numerics;
using System.Runtime.InteropServices;

/// <summary>
/// Auto layout lets the runtime order the fields, so the struct has no fixed memory layout for
/// native interop.
/// </summary>
[StructLayout(LayoutKind.Auto)]
internal struct Token5
{
    /// <summary>
    /// Holds the raw value for plain tokens, but a TokenData wrapper for tokens built by
    /// CreatePaired and CreateTemplate; read it through GetValue and the typed accessors.
    /// </summary>
    internal readonly object Value;
    public readonly JsTokenType Kind;
    internal readonly TokenOption Option;

    public readonly int Start;

    public readonly int End;

    public readonly int Line;

    public readonly int Column;

    internal Token5(JsTokenType kind, object value, int start, int end, int line, int column, TokenOption option = TokenOption.None)
    {
        Kind = kind;
        Value = value;
        Option = option;
        Start = start;
        End = end;
        Line = line;
        Column = column;
    }

    internal static Token5 Create(JsTokenType kind, object value, int start, int end, int line, int column)
    {
        return new Token5(kind, value, start, end, line, column);
    }

    internal static Token5 CreateWithOption(string value, TokenOption option, int start, int end, int line, int column)
    {
        return new Token5(JsTokenType.StringLiteral, value, start, end, line, column, option);
    }

    internal static Token5 CreatePaired(RegexPattern pattern, NamePair2 flags, int start, int end, int line, int column)
    {
        RegexData data = new RegexData(pattern, flags);
        return new Token5(JsTokenType.RegularExpression, data, start, end, line, column);
    }

    internal static Token5 CreateReal(double value, bool octal, int start, int end, int line, int column)
    {
        // The octal flag is stored as TokenOption.Octal, which HasOption later reports as true.
        return new Token5(JsTokenType.NumericLiteral, value, start, end, line, column, (octal ? TokenOption.Octal : TokenOption.None));
    }

    internal static Token5 CreateInteger(BigInteger value, int start, int end, int line, int column)
    {
        return new Token5(JsTokenType.BigIntLiteral, value, start, end, line, column);
    }

    /// <summary>
    /// An end-of-input token has an empty span, with Start and End both equal to position, and it
    /// carries no value.
    /// </summary>
    internal static Token5 CreateEmpty(int position, int line, int column)
    {
        return new Token5(JsTokenType.EOF, null, position, position, line, column);
    }

    /// <summary>
    /// Produces a Punctuator token whose value is the given string.
    /// </summary>
    internal static Token5 CreateString(string value, int start, int end, int line, int column)
    {
        return new Token5(JsTokenType.Punctuator, value, start, end, line, column);
    }

    internal static Token5 CreateTemplate(string value, string text, bool verbatim, bool interpolated, char marker, int start, int end, int line, int column)
    {
        return new Token5(JsTokenType.Template, new TemplateData(value, text, marker, verbatim, interpolated), start, end, line, column);
    }

    internal bool HasOption()
    {
        return Option == TokenOption.Octal;
    }

    /// <summary>
    /// For RegularExpression, Template and Extension kinds, Value must be a TokenData and the
    /// stored data is returned. For a template that data is the value passed to CreateTemplate, and
    /// for a regex it is the result of pattern.fbyi(). Other kinds return Value directly.
    /// </summary>
    internal object GetValue()
    {

        if (Kind != JsTokenType.RegularExpression && Kind != JsTokenType.Template && Kind != JsTokenType.Extension)
        {
            return Value;
        }

        return GetWrappedValue(this);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static object GetWrappedValue(Token5 token)
    {
        return ((TokenData)token.Value).GetData();
    }

    /// <summary>
    /// Each template accessor returns a neutral result ('\0', false or null) for non-template
    /// tokens and otherwise reads the field set by CreateTemplate.
    /// </summary>
    internal char GetChar()
    {

        if (Kind != JsTokenType.Template)
        {
            return '\0';
        }

        return ((TemplateData)Value).GetMarker();
    }

    internal bool IsVerbatim()
    {

        if (Kind != JsTokenType.Template)
        {
            return false;
        }

        return ((TemplateData)Value).IsVerbatim();
    }

    internal bool IsInterpolated()
    {

        if (Kind != JsTokenType.Template)
        {
            return false;
        }

        return ((TemplateData)Value).IsInterpolated();
    }

    internal string GetText()
    {

        if (Kind != JsTokenType.Template)
        {
            return null;
        }

        return ((TemplateData)Value).GetText();
    }

    /// <summary>
    /// Non-regex tokens yield default(RegexPattern) here and null from GetFlags instead of
    /// throwing.
    /// </summary>
    internal RegexPattern GetPattern()
    {

        if (Kind != JsTokenType.RegularExpression)
        {
            return default(RegexPattern);
        }

        return ((RegexData)Value).GetPattern();
    }

    internal NamePair2 GetFlags()
    {

        if (Kind != JsTokenType.RegularExpression)
        {
            return null;
        }

        return ((RegexData)Value).GetFlags();
    }

    /// <summary>
    /// Copies every field except Kind, so the payload is unchanged and the kind-checking accessors
    /// then follow the new kind.
    /// </summary>
    internal Token5 WithKind(JsTokenType kind)
    {
        return new Token5(kind, Value, Start, End, Line, Column, Option);
    }

    /// <summary>
    /// Returns true when the text length differs from the span: with Start 3 and End 8 the span is
    /// 5, so "abc" gives true and "abcde" gives false.
    /// </summary>
    internal bool MatchesLength(string text)
    {
        return text.Length != End - Start;
    }

    /// <summary>
    /// Base wrapper holding one payload object, which GetData returns and GetValue passes on.
    /// </summary>
    internal abstract class TokenData
    {
        private object data;

        protected TokenData(object value)
        {
            SetData(value);
        }

        public object GetData()
        {
            return data;
        }

        private void SetData(object value)
        {
            data = value;
        }
    }

    private sealed class RegexData : TokenData
    {
        private RegexPattern pattern;

        private NamePair2 flags;

        /// <summary>
        /// The base payload is pattern.fbyi(), while the pattern itself and the flags are kept
        /// separately for GetPattern and GetFlags.
        /// </summary>
        public RegexData(RegexPattern pattern, NamePair2 flags)
            : base(pattern.fbyi())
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

        public NamePair2 GetFlags()
        {
            return flags;
        }

        private void SetFlags(NamePair2 value)
        {
            flags = value;
        }
    }

    private sealed class TemplateData : TokenData
    {
        private string text;

        private char marker;

        private bool verbatim;

        private bool interpolated;

        /// <summary>
        /// value becomes the base payload that GetValue returns; text, marker and the two flags are
        /// kept for the template accessors.
        /// </summary>
        public TemplateData(object value, string text, char marker, bool verbatim, bool interpolated)
            : base(value)
        {
            SetMarker(marker);
            SetVerbatim(verbatim);
            SetInterpolated(interpolated);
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

        public char GetMarker()
        {
            return marker;
        }

        private void SetMarker(char value)
        {
            marker = value;
        }

        public bool IsVerbatim()
        {
            return verbatim;
        }

        private void SetVerbatim(bool value)
        {
            verbatim = value;
        }

        public bool IsInterpolated()
        {
            return interpolated;
        }

        private void SetInterpolated(bool value)
        {
            interpolated = value;
        }
    }
}

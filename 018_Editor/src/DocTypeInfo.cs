/// <summary>
/// Represents a document type declaration as one of nine fixed codes and converts between that code
/// and text. ParseText reads a full declaration and ParseNode reads a node label. Both normalize
/// the text, tokenize it with the CSS tokenizer and walk the tokens in a fixed order, and any
/// mismatch gives Unknown. A declaration with no identifiers gives None. Otherwise both hand the
/// two quoted identifiers to ParseIdentifiers, which matches them against the same resolved strings
/// that GetPublicId and GetSystemId return. ToString rebuilds a declaration from those identifiers,
/// and equality and hashing rest only on the code byte.
/// </summary>
internal struct DocTypeInfo : System.IEquatable<DocTypeInfo>
{
    // Код типа документа
    private readonly byte _code;

    // Конструктор структуры
    private DocTypeInfo(byte a)
    {
        // Only the static fields below call this constructor, so values built here carry codes 0
        // to 8, and a default-initialized value has code 0.
        _code = a;
    }

    // Константы структуры
    public static readonly DocTypeInfo Unknown = new DocTypeInfo(0);
    /// <summary>
    /// None stands for a declaration that names the root word but carries no public or system
    /// identifier.
    /// </summary>
    public static readonly DocTypeInfo None = new DocTypeInfo(1);
    public static readonly DocTypeInfo Html401Strict = new DocTypeInfo(2);
    public static readonly DocTypeInfo Html401Transitional = new DocTypeInfo(3);
    public static readonly DocTypeInfo Html401Frameset = new DocTypeInfo(4);
    public static readonly DocTypeInfo Xhtml10Strict = new DocTypeInfo(5);
    public static readonly DocTypeInfo Xhtml10Transitional = new DocTypeInfo(6);
    public static readonly DocTypeInfo Xhtml10Frameset = new DocTypeInfo(7);
    public static readonly DocTypeInfo Xhtml11 = new DocTypeInfo(8);

    // Методы структуры
    public string GetName()
    {
        // Each code maps to its own resolved string, and code 0 resolves the same key that the
        // Unknown branches of GetPublicId, GetSystemId and ToString use.
        switch (_code)
        {
            case 0:
                return StringResolver.GetString(-1069111400);
            case 1:
                return StringResolver.GetString(-1069111384);
            case 2:
                return StringResolver.GetString(-1069111365);
            case 3:
                return StringResolver.GetString(-1069111476);
            case 4:
                return StringResolver.GetString(-1069111441);
            case 5:
                return StringResolver.GetString(-1069111434);
            case 6:
                return StringResolver.GetString(-1069111521);
            case 7:
                return StringResolver.GetString(-1069111494);
            case 8:
                return StringResolver.GetString(-1069111615);
            default:
                // Reached only for a code outside 0 to 8.
                throw new System.ComponentModel.InvalidEnumArgumentException();
        }
    }

    public string GetPublicId()
    {
        // For codes 2 to 8 these are the same strings ParseIdentifiers compares the parsed public
        // identifier against. A parsed value therefore returns the string its input was matched
        // to, ignoring case, rather than the input's own spelling.
        switch (_code)
        {
            case 0:
                return StringResolver.GetString(-1069111400);
            case 1:
                // None has no identifiers, so both this and GetSystemId give an empty string for
                // it.
                return string.Empty;
            case 2:
                return StringResolver.GetString(-1069111599);
            case 3:
                return StringResolver.GetString(-1069111561);
            case 4:
                return StringResolver.GetString(-1069111648);
            case 5:
                return StringResolver.GetString(-1069111715);
            case 6:
                return StringResolver.GetString(-1069111692);
            case 7:
                return StringResolver.GetString(-1069111771);
            case 8:
                return StringResolver.GetString(-1069098542);
            default:
                throw new System.ComponentModel.InvalidEnumArgumentException();
        }
    }

    public string GetSystemId()
    {
        // Codes 2 to 8 share their strings with the system-identifier checks in ParseIdentifiers,
        // pairing code by code with GetPublicId.
        switch (_code)
        {
            case 0:
                return StringResolver.GetString(-1069111400);
            case 1:
                return string.Empty;
            case 2:
                return StringResolver.GetString(-1069098512);
            case 3:
                return StringResolver.GetString(-1069098590);
            case 4:
                return StringResolver.GetString(-1069098659);
            case 5:
                return StringResolver.GetString(-1069098739);
            case 6:
                return StringResolver.GetString(-1069098805);
            case 7:
                return StringResolver.GetString(-1069098869);
            case 8:
                return StringResolver.GetString(-1069098825);
            default:
                throw new System.ComponentModel.InvalidEnumArgumentException();
        }
    }

    // Метод ToString для структуры
    public override string ToString()
    {
        // Code 1 gets its own fixed text, while codes 2 to 8 all use one format whose last two
        // arguments are this value's public and system identifiers.
        switch (_code)
        {
            case 0:
                return StringResolver.GetString(-1069111400);
            case 1:
                return StringResolver.GetString(-1069098886);
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                // The second and third format arguments resolve the same keys that ParseText
                // requires as its fourth and fifth tokens and that ParseNode requires as its first
                // and second.
                return string.Format(StringResolver.GetString(-1069098996), StringResolver.GetString(-1069098967), StringResolver.GetString(-1069098951), StringResolver.GetString(-1069098954), GetPublicId(), GetSystemId());
            default:
                throw new System.ComponentModel.InvalidEnumArgumentException();
        }
    }

    // Методы равенства для структуры
    public bool Equals(DocTypeInfo a)
    {
        // Equality, the operators and the hash all look only at the code byte, so two values from
        // the same constant are always equal.
        return _code == a._code;
    }

    public override bool Equals(object a)
    {
        if (a == null)
        {
            return false;
        }

        // Any object that is not a boxed DocTypeInfo gives false; a boxed one is compared by code.
        return a is DocTypeInfo && Equals((DocTypeInfo)a);
    }

    public override int GetHashCode()
    {
        return _code.GetHashCode();
    }

    public static bool operator == (DocTypeInfo a, DocTypeInfo @as)
    {
        return a._code == @as._code;
    }

    public static bool operator != (DocTypeInfo a, DocTypeInfo @as)
    {
        return !(a._code == @as._code);
    }

    // Метод преобразования string в DocTypeInfo
    internal static DocTypeInfo ParseText(string a)
    {
        // Blank input, as StringHelpers.IsBlank judges it, is Unknown before any tokenizing.
        if (StringHelpers.IsBlank(a))
        {
            return Unknown;
        }

        System.StringComparison stringComparison = System.StringComparison.OrdinalIgnoreCase;
        // The declaration is then checked token by token, with whitespace skipped between tokens,
        // and the first mismatch returns Unknown.
        TokenReader reader = CssTokenizer.Tokenize(TextNormalizer.NormalizeText(a));
        reader.TryConsumeWhitespace();
        Token token = reader.Read();
        // The first token must be the '<' delimiter.
        if (token.TokenKind() != CssTokenKind.DelimToken || ((DelimiterToken)token).GetChar() != '<')
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        // Each end check before a Read means text that stops after any token gives Unknown.
        if (reader.AtEnd())
        {
            return Unknown;
        }
        Token token2 = reader.Read();
        if (token2.TokenKind() != CssTokenKind.DelimToken || ((DelimiterToken)token2).GetChar() != '!')
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        Token token3 = reader.Read();
        // The third token must be a word equal, ignoring case, to a fixed resolved keyword.
        if (token3.TokenKind() != CssTokenKind.WordToken || !((IdentifierValue)token3).GetName().Equals(StringResolver.GetString(-1069098047), System.StringComparison.OrdinalIgnoreCase))
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        Token token4 = reader.Read();
        if (token4.TokenKind() != CssTokenKind.WordToken)
        {
            return Unknown;
        }
        // The fourth word is the root word, the same key ParseNode requires first.
        if (!((IdentifierValue)token4).GetName().Equals(StringResolver.GetString(-1069098951), stringComparison))
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        // token3 is reused for the fifth token, which chooses between the short and the full form.
        token3 = reader.Read();
        // A closing '>' right after the root word, followed only by whitespace, is the short form.
        // For example, the tokens '<', '!', keyword, root word, '>' give None.
        if (token3.TokenKind() == CssTokenKind.DelimToken && ((DelimiterToken)token3).GetChar() == '>')
        {
            reader.TryConsumeWhitespace();
            if (!reader.AtEnd())
            {
                return Unknown;
            }

            return None;
        }
        // Otherwise the fifth token must be the second fixed word, the key ParseNode also requires
        // after the root word.
        if (token3.TokenKind() != CssTokenKind.WordToken || !((IdentifierValue)token3).GetName().Equals(StringResolver.GetString(-1069098954), stringComparison))
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        // The public identifier must be a quoted string token.
        Token token5 = reader.Read();
        if (token5.TokenKind() != CssTokenKind.StringToken)
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        // The system identifier must follow as a second string token, so text with only a public
        // identifier fails here.
        Token token6 = reader.Read();
        if (token6.TokenKind() != CssTokenKind.StringToken)
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        Token token7 = reader.Read();
        if (token7.TokenKind() != CssTokenKind.DelimToken || ((DelimiterToken)token7).GetChar() != '>')
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        // Anything but whitespace after the closing '>' makes the whole text Unknown.
        if (!reader.AtEnd())
        {
            return Unknown;
        }

        // Only the two string tokens decide which of the seven full types this is.
        return ParseIdentifiers(token5, token6);
    }

    // Метод преобразования ProviderDescriptor в DocTypeInfo
    internal static DocTypeInfo ParseNode(ProviderDescriptor a)
    {
        if (a == null)
        {
            return Unknown;
        }

        System.StringComparison stringComparison = System.StringComparison.OrdinalIgnoreCase;
        // The label is trimmed, normalized and read without the '<', '!' and keyword prefix that
        // ParseText demands, so it starts directly at the root word.
        TokenReader reader = CssTokenizer.Tokenize(TextNormalizer.NormalizeText(a.GetLabel().Trim()));
        Token token = reader.Read();
        if (token.TokenKind() != CssTokenKind.WordToken)
        {
            return Unknown;
        }
        if (!((IdentifierValue)token).GetName().Equals(StringResolver.GetString(-1069098951), stringComparison))
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        // Unlike ParseText, a label holding the root word alone gives None, with no closing '>'
        // expected.
        if (reader.AtEnd())
        {
            return None;
        }
        Token token2 = reader.Read();
        if (token2.TokenKind() != CssTokenKind.WordToken || !((IdentifierValue)token2).GetName().Equals(StringResolver.GetString(-1069098954), stringComparison))
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        Token token3 = reader.Read();
        if (token3.TokenKind() != CssTokenKind.StringToken)
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        if (reader.AtEnd())
        {
            return Unknown;
        }
        Token token4 = reader.Read();
        if (token4.TokenKind() != CssTokenKind.StringToken)
        {
            return Unknown;
        }
        reader.TryConsumeWhitespace();
        // This form has no closing delimiter, so any token after the system identifier makes it
        // Unknown.
        if (!reader.AtEnd())
        {
            return Unknown;
        }

        return ParseIdentifiers(token3, token4);
    }

    // Метод преобразования пары идентификаторов в DocTypeInfo
    private static DocTypeInfo ParseIdentifiers(Token publicIdToken, Token systemIdToken)
    {
        // Both casts hold because each caller has already checked that these are string tokens.
        // The text compared below is what Quote produces with double quotes.
        string publicId = ((QuotedStringToken)publicIdToken).Quote(GalnoRas.Editor.HtmlCss.Serialization.QuoteType.DoubleQuote);
        string systemId = ((QuotedStringToken)systemIdToken).Quote(GalnoRas.Editor.HtmlCss.Serialization.QuoteType.DoubleQuote);
        System.StringComparison comparisonType = System.StringComparison.OrdinalIgnoreCase;
        // The public and system identifier must both match the same entry. Checks run in code
        // order, and the first full match wins.
        if (string.Equals(publicId, StringResolver.GetString(-1069111599), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098512), comparisonType))
        {
            return Html401Strict;
        }
        if (string.Equals(publicId, StringResolver.GetString(-1069111561), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098590), comparisonType))
        {
            return Html401Transitional;
        }
        if (string.Equals(publicId, StringResolver.GetString(-1069111648), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098659), comparisonType))
        {
            return Html401Frameset;
        }
        if (string.Equals(publicId, StringResolver.GetString(-1069111715), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098739), comparisonType))
        {
            return Xhtml10Strict;
        }
        if (string.Equals(publicId, StringResolver.GetString(-1069111692), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098805), comparisonType))
        {
            return Xhtml10Transitional;
        }
        if (string.Equals(publicId, StringResolver.GetString(-1069111771), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098869), comparisonType))
        {
            return Xhtml10Frameset;
        }
        if (string.Equals(publicId, StringResolver.GetString(-1069098542), comparisonType) && string.Equals(systemId, StringResolver.GetString(-1069098825), comparisonType))
        {
            return Xhtml11;
        }

        // A well-formed declaration whose identifier pair matches no entry still gives Unknown,
        // not None.
        return Unknown;
    }
}

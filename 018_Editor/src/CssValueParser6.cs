/*
 * Reads CSS component values from a ComponentValueReader and turns them into typed property
 * values. Most TryParse methods call CssTreeParser.ReadValue once, switch on the value's kind
 * (Inherit, Initial, Unset, Keyword, Length), and map each kind to a member of the target type or
 * to null when the input is rejected; an unexpected kind throws InvalidOperationException.
 * ParseByLookup does the same for any struct through reflection, finding static fields and a
 * keyword method by name. ParseValue and ReadPrioritizedDeclaration instead gather raw text up to
 * a semicolon into a pooled StringBuilder that is released before they return.
 */
using System;
using System.Reflection;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class CssValueParser6
{
    /// <summary>
    /// Concatenates the text of each component up to, but not including, the first semicolon token,
    /// then trims it and passes it to ContentValue2.Parse; a reader already at its end produces an
    /// empty string.
    /// </summary>
    internal static ContentValue2 ParseValue(ComponentValueReader tokenizer)
    {
        var builder = StringBuilderPool.Acquire();
        while (!tokenizer.IsAtEnd())
        {
            var componentValue = tokenizer.Consume();
            if (componentValue.GetKind() == ComponentValueKind.Token &&
                componentValue.GetToken().TokenKind == CssTokenKind.SemicolonToken)
            {
                // Puts the semicolon back so the caller still sees the end of the declaration;
                // ReadPrioritizedDeclaration, by contrast, consumes it.
                tokenizer.Rewind(1);
                break;
            }

            builder.Append(componentValue.ToString());
        }

        // Release returns the built text and hands the builder back to the pool, so the builder
        // must not be used after this.
        return ContentValue2.Parse(StringBuilderPool.Release(builder).Trim());
    }

    /// <summary>
    /// Returns null when the reader yields no value, for any keyword, and for a unit-less length
    /// that is not zero.
    /// </summary>
    internal static TextIndent? TryParseLengthValue(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Inherit:
                return TextIndent.Hanging;

            case CssPropertyValue.ValueKind.Initial:
                return TextIndent.EachLine;

            case CssPropertyValue.ValueKind.Unset:
                return TextIndent.HangingEachLine;

            case CssPropertyValue.ValueKind.Keyword:
                return null;

            case CssPropertyValue.ValueKind.Length:
                // A unit-less zero maps to TextIndent.LengthValue rather than to a length built
                // from it.
                if (componentValue.GetLength().IsUnitlessZero)
                {
                    return TextIndent.LengthValue;
                }

                // A length with unit None reaching here is rejected unless it is zero; for
                // example, a unit-less 5 gives null, while a 5 with a unit goes on to FromLength.
                if (componentValue.GetLength().UnitType == Length.Unit.None)
                {
                    if (!componentValue.GetLength().IsZero)
                    {
                        return null;
                    }
                }

                return TextIndent.FromLength(componentValue.GetLength());

            default:
                // The message carries the kind's name, its numeric value and a resolved context
                // string for this parser.
                throw new InvalidOperationException(string.Format(
                    StringResolver.Resolve(-1069025196),
                    componentValue.GetKind(),
                    (int)componentValue.GetKind(),
                    StringResolver.Resolve(-1069146219)));
        }
    }

    /// <summary>
    /// Lengths without a unit are rejected; keywords are delegated to FontSize.TryFromKeyword,
    /// whose null result passes straight through.
    /// </summary>
    internal static FontSize? TryParseArm(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Length:
                if (componentValue.GetLength().UnitType == Length.Unit.None)
                {
                    return null;
                }

                return FontSize.FromLength(componentValue.GetLength());

            case CssPropertyValue.ValueKind.Inherit:
                return FontSize.Inherit;

            case CssPropertyValue.ValueKind.Initial:
                return FontSize.Initial;

            case CssPropertyValue.ValueKind.Unset:
                return FontSize.Unset;

            case CssPropertyValue.ValueKind.Keyword:
                return FontSize.TryFromKeyword(componentValue.GetKeyword());

            default:
                throw new InvalidOperationException(string.Format(
                    StringResolver.Resolve(-1069025196),
                    componentValue.GetKind(),
                    (int)componentValue.GetKind(),
                    StringResolver.Resolve(-1069146180)));
        }
    }

    /// <summary>
    /// Lengths with no unit or with a percent unit give null; among keywords only one resolved
    /// word, compared case-insensitively, is accepted, and every other keyword gives null.
    /// </summary>
    internal static LetterSpacing? TryParseZh(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Inherit:
                return LetterSpacing.Normal;

            case CssPropertyValue.ValueKind.Initial:
                return LetterSpacing.Inherit;

            case CssPropertyValue.ValueKind.Unset:
                return LetterSpacing.Initial;

            case CssPropertyValue.ValueKind.Length:
                var length = componentValue.GetLength();
                if (length.UnitType == Length.Unit.None || length.UnitType == Length.Unit.Percent)
                {
                    return null;
                }

                return LetterSpacing.FromLength(length);

            case CssPropertyValue.ValueKind.Keyword:
                if (StringResolver.Resolve(-1069146214).Equals(
                    componentValue.GetKeyword(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    return LetterSpacing.Unset;
                }
                return null;

            default:
                throw new InvalidOperationException(string.Format(
                    StringResolver.Resolve(-1069025196),
                    componentValue.GetKind(),
                    (int)componentValue.GetKind(),
                    StringResolver.Resolve(-1069146299)));
        }
    }

    /// <summary>
    /// Rejects a unit-less zero and any negative length; other lengths, unit-less non-zero ones
    /// included, go to LineHeightValue.FromLength.
    /// </summary>
    internal static LineHeightValue? TryParseAlq(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Length:
                if (componentValue.GetLength().IsUnitlessZero ||
                    componentValue.GetLength().IsNegative)
                {
                    return null;
                }

                return LineHeightValue.FromLength(componentValue.GetLength());

            case CssPropertyValue.ValueKind.Inherit:
                return LineHeightValue.Inherited;

            case CssPropertyValue.ValueKind.Initial:
                return LineHeightValue.Initial;

            case CssPropertyValue.ValueKind.Unset:
                return LineHeightValue.Normal;

            case CssPropertyValue.ValueKind.Keyword:
                // The only accepted keyword is the one LineHeightValue.Empty reports, compared
                // case-insensitively.
                if (componentValue.GetKeyword().Equals(
                    LineHeightValue.Empty.Keyword,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return LineHeightValue.Empty;
                }
                
                return null;

            default:
                throw new InvalidOperationException(string.Format(
                    StringResolver.Resolve(-1069025196),
                    componentValue.GetKind(),
                    (int)componentValue.GetKind(),
                    StringResolver.Resolve(-1069146271)));
        }
    }

    /// <summary>
    /// Unlike TryParseZh, a percent length is accepted here and only unit-less lengths are
    /// rejected; the accepted keyword is the same resolved word TryParseZh checks.
    /// </summary>
    internal static WordSpacing? TryParseGt(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Inherit:
                return WordSpacing.Normal;

            case CssPropertyValue.ValueKind.Initial:
                return WordSpacing.Inherit;

            case CssPropertyValue.ValueKind.Unset:
                return WordSpacing.Initial;

            case CssPropertyValue.ValueKind.Length:
                var length = componentValue.GetLength();
                if (length.UnitType == Length.Unit.None)
                {
                    return null;
                }

                return WordSpacing.FromLength(length);

            case CssPropertyValue.ValueKind.Keyword:
                if (StringResolver.Resolve(-1069146214)
                           .Equals(componentValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
                {
                    return WordSpacing.Unset;
                }

                return null;

            default:
                throw new InvalidOperationException(string.Format(
                                                        StringResolver.Resolve(-1069025196),
                                                        componentValue.GetKind(),
                                                        (int)componentValue.GetKind(),
                                                        StringResolver.Resolve(-1069146360)));
        }
    }

    /// <summary>
    /// Passes hideExceptions as false, so an exception thrown by the keyword method reaches the
    /// caller, wrapped by MethodInfo.Invoke in a TargetInvocationException.
    /// </summary>
    internal static TDecl? ParseValue<TDecl>(ComponentValueReader tokenizer) where TDecl : struct, IOptionalValue
    {
        return ParseByLookup<TDecl>(tokenizer, StringResolver.Resolve(-1069146346), false);
    }

    /// <summary>
    /// Generic form of the TryParse methods: the global kinds are read from public static fields of
    /// TStructDecl, and a keyword goes to a public static method named by tryFromKeyword. The
    /// argument checks run before anything is read, so a bad call fails even on an empty reader.
    /// </summary>
    internal static TStructDecl? ParseByLookup<TStructDecl>(
        ComponentValueReader tokenizer,
        string tryFromKeyword,
        bool hideExceptions)
        where TStructDecl : struct, IOptionalValue
    {
        if (string.IsNullOrEmpty(tryFromKeyword))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069146311),
                                        StringResolver.Resolve(-1069146409));
        }

        if (tokenizer == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069146388));
        }

        // The default instance is created only to obtain the Type used for the reflection lookups
        // below.
        var type = Activator.CreateInstance<TStructDecl>().GetType();
        if (type.IsClass)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069146375));
        }

        // An exhausted reader returns null before CssTreeParser.ReadValue is called.
        if (tokenizer.IsAtEnd())
        {
            return null;
        }

        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Inherit:
                // TStructDecl must declare a public static field with this resolved name holding a
                // TStructDecl; a missing field throws with the field name and the type's full
                // name, and GetValue(null) reads the static value before it is unboxed.
                var inheritField = type.GetField(StringResolver.Resolve(-1069146445),
                    BindingFlags.Public | BindingFlags.Static);
                if (inheritField == null)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            StringResolver.Resolve(-1069146547),
                            StringResolver.Resolve(-1069146445),
                            type.FullName));
                }

                return (TStructDecl)inheritField.GetValue(null);

            case CssPropertyValue.ValueKind.Initial:
                var initField = type.GetField(StringResolver.Resolve(-1069146609),
                    BindingFlags.Public | BindingFlags.Static);
                if (initField == null)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            StringResolver.Resolve(-1069146547),
                            StringResolver.Resolve(-1069146609),
                            type.FullName));
                }

                return (TStructDecl)initField.GetValue(null);

            case CssPropertyValue.ValueKind.Unset:
                var unsetField = type.GetField(StringResolver.Resolve(-1069146599),
                    BindingFlags.Public | BindingFlags.Static);
                if (unsetField == null)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            StringResolver.Resolve(-1069146547),
                            StringResolver.Resolve(-1069146599),
                            type.FullName));
                }

                return (TStructDecl)unsetField.GetValue(null);

            // Lengths are never accepted on this generic path.
            case CssPropertyValue.ValueKind.Length:
                return null;

            case CssPropertyValue.ValueKind.Keyword:
                // The method must take the keyword string as its only argument; a method shaped
                // like PageBreakAfter.TryFromKeyword, which returns a nullable of the type, comes
                // back boxed as null when it has no value and as the plain struct otherwise, so
                // both the null check and the cast below work.
                var parseMethod = type.GetMethod(
                    tryFromKeyword,
                    BindingFlags.Public | BindingFlags.Static);
                if (parseMethod == null)
                {
                    throw new InvalidOperationException(string.Format(
                        StringResolver.Resolve(-1069146603), tryFromKeyword));
                }

                object parsedValue;
                // With hideExceptions set, any failure during Invoke, including a method that
                // throws, turns into a null result.
                if (hideExceptions)
                {
                    try
                    {
                        parsedValue = parseMethod.Invoke(null, new object[] { componentValue.GetKeyword() });
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    parsedValue = parseMethod.Invoke(null, new object[] { componentValue.GetKeyword() });
                }

                if(parsedValue == null)
                {
                    return null;
                }
                return (TStructDecl)parsedValue;

            default:
                throw new InvalidOperationException(
                    string.Format(
                        StringResolver.Resolve(-1069025196),
                        componentValue.GetKind(),
                        (int)componentValue.GetKind(),
                        StringResolver.Resolve(-1069149815)));
        }
    }

    /// <summary>
    /// Accepts a length only when it has unit None and is not flagged IsFloat, then truncates
    /// FloatValue to int; for example, 3 gives ZIndex.FromNumber(3), while 2.5 or 3px give null.
    /// </summary>
    internal static ZIndex? TryParseAfa(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Inherit:
                return ZIndex.Inherit;

            case CssPropertyValue.ValueKind.Initial:
                return ZIndex.Initial;

            case CssPropertyValue.ValueKind.Unset:
                return ZIndex.Unset;

            case CssPropertyValue.ValueKind.Length:
                if (componentValue.GetLength().UnitType != Length.Unit.None || componentValue.GetLength().IsFloat)
                {
                    return null;
                }

                return ZIndex.FromNumber((int)componentValue.GetLength().FloatValue);

            case CssPropertyValue.ValueKind.Keyword:
                // The only accepted keyword is the one ZIndex.Unspecified reports, compared
                // case-insensitively.
                if (componentValue.GetKeyword().Equals(
                    ZIndex.Unspecified.Keyword,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return ZIndex.Unspecified;
                }

                return null;

            default:
                throw new InvalidOperationException(string.Format(
                    StringResolver.Resolve(-1069025196),
                    componentValue.GetKind(),
                    (int)componentValue.GetKind(),
                    StringResolver.Resolve(-1069149782)));
        }
    }
    
    internal static FontWeight? TryParseAfk(ComponentValueReader tokenizer)
    {
        var componentValue = CssTreeParser.ReadValue(tokenizer);
        if (componentValue == null)
        {
            return null;
        }

        switch (componentValue.GetKind())
        {
            case CssPropertyValue.ValueKind.Inherit:
                return FontWeight.Inherit;

            case CssPropertyValue.ValueKind.Initial:
                return FontWeight.Initial;

            case CssPropertyValue.ValueKind.Unset:
                return FontWeight.Unset;

            case CssPropertyValue.ValueKind.Keyword:
                return FontWeight.TryFromKeyword(componentValue.GetKeyword());

            case CssPropertyValue.ValueKind.Length:
                // Numeric values are turned into text with SerializeDefault and matched through
                // the same keyword lookup as words, so a number is accepted only if that text is a
                // keyword FontWeight.TryFromKeyword recognises.
                return FontWeight.TryFromKeyword(componentValue.GetLength().SerializeDefault());

            default:
                throw new InvalidOperationException(
                    string.Format(
                        StringResolver.Resolve(-1069025196),
                        componentValue.GetKind(),
                        (int)componentValue.GetKind(),
                        StringResolver.Resolve(-1069149763)));
        }
    }

    /// <summary>
    /// Gathers a declaration's value text up to a semicolon, which is consumed, or up to a '!'
    /// delimiter followed by an identifier that matches a resolved word case-insensitively. That
    /// flag marks the declaration important, and neither the '!' nor the identifier becomes part of
    /// the value. Returns null when the gathered text is blank; otherwise the trimmed text and the
    /// flag go into a new CssDeclaration2 under the given name.
    /// </summary>
    internal static CssDeclaration2 ReadPrioritizedDeclaration(ComponentValueReader tokenizer, string name)
    {
        bool important = false;
        var builder = StringBuilderPool.Acquire();
        while (!tokenizer.IsAtEnd())
        {
            if (tokenizer.IsSemicolonAhead())
            {
                tokenizer.Advance(1);
                break;
            }

            var componentValue = tokenizer.Consume();

            // The flag check inspects the component at PeekOffset(1) three times: it must be a
            // token, an IdentToken, and have a name matching the resolved word.
            if (componentValue.GetKind() == ComponentValueKind.Token &&
                componentValue.GetToken().TokenKind == CssTokenKind.DelimToken &&
                ((DelimiterToken)componentValue.GetToken()).GetChar() == '!' &&
                tokenizer.PeekOffset(1).GetKind() == ComponentValueKind.Token &&
                tokenizer.PeekOffset(1).GetToken().TokenKind == CssTokenKind.IdentToken &&
                ((IdentifierValue)tokenizer.PeekOffset(1).GetToken()).GetName().Equals(
                    StringResolver.Resolve(-1069149884), StringComparison.OrdinalIgnoreCase))
            {
                important = true;
                // Skips the remaining components up to the semicolon token, so anything written
                // after the flag is dropped from the value.
                tokenizer.ReadUntil(CssTokenKind.SemicolonToken, true);
                break;
            }
            
            builder.Append(componentValue.ToString());
        }

        if (!StringBuilderHelper.IsBlank(builder))
        {
            var declaration = new CssDeclaration2(name, StringBuilderPool.Release(builder).Trim());
            declaration.SetImportant(important);
            return declaration;
        }
        // The builder is returned to the pool on the blank path as well, so every path releases it
        // exactly once.
        StringBuilderPool.Release(builder);
        return null;
    }
}

/*
 * Parses border side values from a CSS component stream. ParseBorderSide reads one to four lengths
 * and spreads them over the four sides the way CSS box shorthands do, returning as soon as
 * IsImportantAhead reports true after a value. ParseSideValue reads one value for a single named
 * side. Problems with the first token go into the caller's error list and yield null, while later
 * values that are not lengths make ToNonNegativeLength throw. Both methods consume from the
 * caller's reader, so its position moves as they run.
 */
using System;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class BorderValueParser
{
    public static PaddingValue ParseBorderSide(ComponentValueReader reader, ValueItemList errors)
    {
        // A null list is replaced by ValueItemList.Empty so that the Add calls below always have a
        // target.
        if (errors == null)
            errors = ValueItemList.Empty;

        ComponentValue first = reader.Consume();
        if (first == null)
        {
            errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069139155)));
            return null;
        }
        // Only a preserved token can hold an identifier or a number; anything else is reported
        // with its kind and rejected.
        if (first.GetKind() != ComponentValueKind.PreservedToken)
        {
            errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.Resolve(-1069139204), first.GetKind())));
            return null;
        }

        Token token = first.GetToken();
        CssTokenKind kind = token.Kind;
        NonNegativeLength top;

        if (kind == CssTokenKind.IdentToken)
        {
            IdentifierValue identifier = (IdentifierValue)token;
            string name = identifier.GetName();

            // Matched without regard to case; each of the three global keywords returns its shared
            // PaddingValue at once, and any other identifier is recorded as an error.
            if (name.Equals(StringResolver.Resolve(-1069031508), StringComparison.OrdinalIgnoreCase))
                return PaddingValue.Inherit;
            if (name.Equals(StringResolver.Resolve(-1069031580), StringComparison.OrdinalIgnoreCase))
                return PaddingValue.Initial;
            if (name.Equals(StringResolver.Resolve(-1069031620), StringComparison.OrdinalIgnoreCase))
                return PaddingValue.Unset;

            errors.Add(new NamedOwner(((NamedDeclarationBase)identifier).GetParent(), string.Format(StringResolver.Resolve(-1069138473), name)));
            return null;
        }

        if (kind == CssTokenKind.NumberToken || kind == CssTokenKind.PercentageToken || kind == CssTokenKind.DimensionToken)
        {
            Length? length = CssValue.ToLength((CssValue)token, errors);
            if (!length.HasValue)
                return null;
            // Lengths flagged IsUnitlessNonZero are reported, as are negative ones, so only
            // lengths that pass both checks reach NonNegativeLength.
            if (length.Value.IsUnitlessNonZero)
            {
                errors.Add(new NamedOwner(token.Span, string.Format(StringResolver.Resolve(-1069139378), length.Value.SerializeDefault())));
                return null;
            }
            if (length.Value.IsNegative)
            {
                errors.Add(new NamedOwner(token.Span, string.Format(StringResolver.Resolve(-1069139437), length.Value.SerializeDefault())));
                return null;
            }

            top = NonNegativeLength.FromLength(length.Value);
        }
        else if (kind == CssTokenKind.SemicolonToken)
        {
            errors.Add(new NamedOwner(token.Span, StringResolver.Resolve(-1069138613)));
            return null;
        }
        else
        {
            errors.Add(new NamedOwner(token.Span, string.Format(StringResolver.Resolve(-1069138669), token.Kind, token.ToString())));
            return null;
        }

        // After each value, whitespace is skipped and IsImportantAhead decides whether the list
        // ends there. For example, two values 1px 2px give top 1px, right 2px, bottom 1px, left
        // 2px; three values 1px 2px 3px give bottom 3px and left again 2px.
        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
            return PaddingValue.FromUniform(top);

        CssPropertyValue second = CssTreeParser.ParseValue(reader);
        if (second == null)
            return null;
        // A global keyword after the first value rejects the whole declaration, and no error is
        // recorded for it.
        if (second.IsGlobalKeyword())
            return null;
        NonNegativeLength right = ToNonNegativeLength(second);

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
            return new PaddingValue(PaddingTop.FromValue(top), PaddingRight.FromValue(right), BottomPaddingValue.FromValue(top), PaddingLeft.FromValue(right));

        CssPropertyValue third = CssTreeParser.ParseValue(reader);
        if (third == null)
            return null;
        if (third.IsGlobalKeyword())
            return null;
        NonNegativeLength bottom = ToNonNegativeLength(third);

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
            return new PaddingValue(PaddingTop.FromValue(top), PaddingRight.FromValue(right), BottomPaddingValue.FromValue(bottom), PaddingLeft.FromValue(right));

        CssPropertyValue fourth = CssTreeParser.ParseValue(reader);
        if (fourth == null)
            return null;
        if (fourth.IsGlobalKeyword())
            return null;
        NonNegativeLength left = ToNonNegativeLength(fourth);

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
            return new PaddingValue(PaddingTop.FromValue(top), PaddingRight.FromValue(right), BottomPaddingValue.FromValue(bottom), PaddingLeft.FromValue(left));

        // If IsImportantAhead is still false after the fourth value, the result is null.
        return null;
    }

    public static BorderStyleValue ParseSideValue(ComponentValueReader reader, string side)
    {
        // The error text is built before any side is matched, so every branch that meets an
        // unknown side name can throw it.
        string message = string.Format(StringResolver.Resolve(-1069138812), side);

        CssPropertyValue value = CssTreeParser.ParseValue(reader);
        if (value == null)
            return null;

        // Global keywords map to the matching side's own Inherit, Initial or Unset value; the side
        // string must equal one of the four resolved side names exactly, with case counting.
        if (value.GetKind() == CssPropertyValue.ValueKind.Inherit)
        {
            if (side == StringResolver.Resolve(-1069138862))
                return PaddingTop.Inherit;
            if (side == StringResolver.Resolve(-1069138848))
                return PaddingRight.Inherit;
            if (side == StringResolver.Resolve(-1069138828))
                return BottomPaddingValue.Inherit;
            if (side == StringResolver.Resolve(-1069138913))
                return PaddingLeft.Inherit;
            throw new InvalidOperationException(message);
        }

        if (value.GetKind() == CssPropertyValue.ValueKind.Initial)
        {
            if (side == StringResolver.Resolve(-1069138862))
                return PaddingTop.Initial;
            if (side == StringResolver.Resolve(-1069138848))
                return PaddingRight.Initial;
            if (side == StringResolver.Resolve(-1069138828))
                return BottomPaddingValue.Initial;
            if (side == StringResolver.Resolve(-1069138913))
                return PaddingLeft.Initial;
            throw new InvalidOperationException(message);
        }

        if (value.GetKind() == CssPropertyValue.ValueKind.Unset)
        {
            if (side == StringResolver.Resolve(-1069138862))
                return PaddingTop.Unset;
            if (side == StringResolver.Resolve(-1069138848))
                return PaddingRight.Unset;
            if (side == StringResolver.Resolve(-1069138828))
                return BottomPaddingValue.Unset;
            if (side == StringResolver.Resolve(-1069138913))
                return PaddingLeft.Unset;
            throw new InvalidOperationException(message);
        }

        // Anything that is not a length throws here instead of returning null, unlike the
        // null-returning paths above.
        NonNegativeLength length = ToNonNegativeLength(value);
        if (side == StringResolver.Resolve(-1069138862))
            return PaddingTop.FromLength(length.GetLength());
        if (side == StringResolver.Resolve(-1069138848))
            return PaddingRight.FromLength(length.GetLength());
        if (side == StringResolver.Resolve(-1069138828))
            return BottomPaddingValue.FromLength(length.GetLength());
        if (side == StringResolver.Resolve(-1069138913))
            return PaddingLeft.FromLength(length.GetLength());
        throw new InvalidOperationException(message);
    }

    /// <summary>
    /// Converts a parsed length; any other value kind throws InvalidOperationException instead of
    /// adding to an error list.
    /// </summary>
    private static NonNegativeLength ToNonNegativeLength(CssPropertyValue value)
    {
        if (value.GetKind() == CssPropertyValue.ValueKind.Length)
            return NonNegativeLength.FromLength(value.GetLength());

        throw new InvalidOperationException(StringResolver.Resolve(-1069138900));
    }
}

/*
 * Parses a comma-separated list in which each item is a color optionally followed by one length,
 * adding each item to `tokens`. Parsing stops successfully at the end of input, or before a
 * semicolon, which is pushed back for the caller. On the first malformed item, the method adds a
 * message with the offending raw value to `errors` and returns false. PercentageToken is the token
 * type for percentage values, printed with a trailing "%".
 */
using System;
using GalnoRas.Editor.HtmlCss.Css;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class TokenValueListParser
{
    /// <summary>
    /// Example: "red 10%, blue" adds red with 10% and then plain blue, and returns true once the
    /// reader is exhausted.
    /// </summary>
    internal static bool TryParseValueList(ComponentValueReader reader, ItemContainer tokens, ValueItemList errors)
    {
        if (tokens == null) throw new ArgumentNullException(nameof(tokens));

        while (!reader.IsAtEnd())
        {
            // Whitespace is skipped only before each color. Whitespace after a color is handled as
            // its own token below.
            reader.ConsumeWhitespace();

            ComponentValue token = reader.Consume();
            // Anything that ColorParser cannot read as a color ends parsing with an unknown-color
            // error.
            PackedColor? color = ColorParser.ParseColorBlock(token, errors);
            if (!color.HasValue)
            {
                string message = string.Format(CssConstants.UnknownColorStringFormat, token.ToString(), token.GetKind());
                errors.Add(new NamedOwner(token.GetRawValue(), message));
                return false;
            }

            ComponentValue comma = reader.Consume();

            // Input that ends right after a color finishes the list with that color.
            if (comma == null)
            {
                tokens.Add(OptionalLength.FromKeyword(color.Value));
                return true;
            }

            bool commaIsToken = comma.GetKind() == ComponentValueKind.Token;

            // A comma ends the item. Any whitespace after it is skipped, so a trailing "red,"
            // finishes with red once the loop sees the end of input.
            if (commaIsToken && comma.GetToken().Span == CssTokenKind.CommaToken)
            {
                reader.ConsumeWhitespace();
                tokens.Add(OptionalLength.FromKeyword(color.Value));
            }
            else if (commaIsToken && comma.GetToken().Span == CssTokenKind.SemicolonToken)
            {
                tokens.Add(OptionalLength.FromKeyword(color.Value));
                // Rewinding leaves the semicolon unconsumed so that the caller can see where the
                // declaration ends.
                reader.Rewind(1);
                return true;
            }
            else if (commaIsToken && comma.GetToken().Span == CssTokenKind.WhitespaceToken)
            {
                // After whitespace, a comma, a semicolon or the end of input closes the item
                // exactly as in the branches above. Any other token must be a length.
                ComponentValue inmediatelyAfterWhitespace = reader.Consume();
                if (inmediatelyAfterWhitespace == null)
                {
                    tokens.Add(OptionalLength.FromKeyword(color.Value));
                    return true;
                }

                bool afterWhitespaceIsToken = inmediatelyAfterWhitespace.GetKind() == ComponentValueKind.Token;

                if (afterWhitespaceIsToken &&
                    inmediatelyAfterWhitespace.GetToken().Span == CssTokenKind.CommaToken)
                {
                    reader.ConsumeWhitespace();
                    tokens.Add(OptionalLength.FromKeyword(color.Value));
                }
                else if (afterWhitespaceIsToken &&
                         inmediatelyAfterWhitespace.GetToken().Span == CssTokenKind.SemicolonToken)
                {
                    tokens.Add(OptionalLength.FromKeyword(color.Value));
                    reader.Rewind(1);
                    return true;
                }
                else
                {
                    // Dimension, percentage and number tokens are re-parsed as a Length from their
                    // text.
                    if (afterWhitespaceIsToken &&
                        (inmediatelyAfterWhitespace.GetToken().Span == CssTokenKind.DimensionToken ||
                         inmediatelyAfterWhitespace.GetToken().Span == CssTokenKind.PercentageToken ||
                         inmediatelyAfterWhitespace.GetToken().Span == CssTokenKind.NumberToken))
                    {
                        string reachedToken = ((CssValue)inmediatelyAfterWhitespace.GetToken()).ToString();
                        Length length;
                        if (!Length.TryParse(reachedToken, out length))
                        {
                            errors.Add(new NamedOwner(inmediatelyAfterWhitespace.GetRawValue(),
                                string.Format("Length is expected, but '{0}' reached.", reachedToken)));
                            return false;
                        }

                        // A bare number is accepted only when it is zero. Example: "red 0" passes,
                        // while "red 5" is rejected.
                        if (length.IsUnitlessNonZero)
                        {
                            errors.Add(new NamedOwner(inmediatelyAfterWhitespace.GetRawValue(),
                                string.Format("Unitless non zero length is not allowed, but '{0}' reached.",
                                    length.SerializeDefault())));
                            return false;
                        }

                        tokens.Add(OptionalLength.FromKeywordAndLength(color.Value, length));

                        reader.ConsumeWhitespace();

                        // After a length, only the end of input or a comma may follow. Any other
                        // token is reported as an error.
                        ComponentValue lastToken = reader.Consume();
                        if (lastToken == null) return true;

                        if (lastToken.GetKind() == ComponentValueKind.Token &&
                            lastToken.GetToken().Span == CssTokenKind.CommaToken)
                        {
                            reader.ConsumeWhitespace();
                            continue;
                        }

                        errors.Add(new NamedOwner(lastToken.GetRawValue(),
                            string.Format(
                                "If length type '{0}' was specified, there is expected ')' at the end of declaration, but '{1}' with type '{2}' reached.",
                                length.SerializeDefault(),
                                lastToken.ToString(),
                                lastToken.GetKind())));
                        return false;
                    }

                    errors.Add(new NamedOwner(inmediatelyAfterWhitespace.GetRawValue(),
                        string.Format(
                            "Color function '{0}' contains incorrect token '{1}' with type '{2}' after definition of one color type.",
                            color.Value.SerializeDefault(),
                            inmediatelyAfterWhitespace.ToString(),
                            inmediatelyAfterWhitespace.GetKind())));
                    return false;
                }
            }
            else
            {
                errors.Add(new NamedOwner(comma.GetRawValue(),
                    string.Format("Color function '{0}' contains incorrect token '{1}' with type '{2}'.",
                        color.Value.SerializeDefault(),
                        comma.ToString(),
                        comma.GetKind())));
                return false;
            }
        }

        // Reached when the input ends after a comma and its whitespace.
        return true;
    }
}

internal sealed class PercentageToken : CssValue
{
    public PercentageToken(NumericValue value, TextSpan span) : base(value, span)
    {
    }

    public override CssTokenKind Span => CssTokenKind.PercentageToken;

    public override string ToString()
    {
        // Serializes as the numeric source text followed by "%", for example 50 becomes "50%".
        return GetValueSource().ToString() + "%";
    }
}

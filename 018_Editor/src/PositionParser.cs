/*
 * Parses a page size value from a stream of CSS component values into a PageRule2.PageSize. On the
 * first problem it adds a NamedOwner to errors and returns null. The public overload reads the
 * first component and accepts one or two non-negative lengths or an identifier. Identifiers lead
 * into the orientation or page-name overloads, and each of these allows the other kind of
 * identifier once. Combined results pass through the PageSize overload, which demands that only
 * the end or a semicolon follows, and a semicolon that ends the value is left in the reader for
 * the caller.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class PositionParser
{
    internal static PageRule2.PageSize? ParsePosition(ComponentValueReader reader, ValueItemList errors)
    {
        // The value returned by ConsumeWhitespace is used only to report where an unexpected
        // semicolon was found.
        int startLine = reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), "Unexpected end-of-file"));
            return null;
        }

        // Anything whose kind is not Token is rejected here, before its token is inspected.
        ComponentValue token = reader.Consume();
        if (token.GetKind() != ComponentValueKind.Token)
        {
            errors.Add(new NamedOwner(token.GetRawValue(), string.Format("Multiple lines detected ({0}) starting from line {1:line}", token.GetKind().ToString(), token.ToString())));
            return null;
        }

        // An immediate semicolon means an empty value; it is pushed back with Rewind(1) so the
        // declaration parser still sees it, and an error is recorded.
        if (token.GetToken().Span == CssTokenKind.SemicolonToken)
        {
            reader.Rewind(1);
            errors.Add(new NamedOwner(token.GetRawValue(), string.Format("Unexpected end-of-declaration found (starting at {0:line})", startLine)));
            return null;
        }

        if (token.GetToken().Span == CssTokenKind.IdentifierToken)
        {
            string ident = ((IdentifierValue)token.GetToken()).GetIdentifier();
            // The first keyword continues with PageSize.Empty, which is still checked for anything
            // that follows it.
            if (string.Equals(StringResolver.GetString(-1069072309), ident, StringComparison.OrdinalIgnoreCase))
            {
                return ParsePosition(reader, errors, PageRule2.PageSize.Empty);
            }

            // An orientation keyword may be followed by a page name.
            if (string.Equals(StringResolver.GetString(-1069045781), ident, StringComparison.OrdinalIgnoreCase))
            {
                return ParsePosition(reader, errors, PageRule2.PageSize.PageOrientation.Portrait);
            }

            if (string.Equals(StringResolver.GetString(-1069045797), ident, StringComparison.OrdinalIgnoreCase))
            {
                return ParsePosition(reader, errors, PageRule2.PageSize.PageOrientation.Landscape);
            }

            // Any other identifier is tried as a PageMarginBox name; None means it is not one.
            PageRule2.PageMarginBox pageName = PageRule2.PageMarginBox.Parse(ident);
            if (pageName != PageRule2.PageMarginBox.None)
            {
                return ParsePosition(reader, errors, pageName);
            }

            // An identifier that is neither one of the keywords nor a page name ends parsing with
            // an error.
            errors.Add(new NamedOwner(token.GetToken().Span, string.Format("Invalid color keyword:{0}", ident)));
            return null;
        }

        if (token.GetToken().Span == CssTokenKind.DimensionToken)
        {
            DimensionToken dimension = (DimensionToken)token.GetToken();
            // Negative lengths are rejected; zero passes this sign check.
            if (dimension.GetValueSource().GetSign() == NumericValue.SignKind.Minus)
            {
                errors.Add(new NamedOwner(token.GetToken().Span, string.Format("Invalid color value (negative):{0}", dimension.ToString())));
                return null;
            }

            // The unit name must map to a known Length.Unit; Undefined means the dimension is not
            // a length.
            Length.Unit unitKind = Length.GetUnitFromName(dimension.GetUnit());
            if (unitKind == Length.Unit.Undefined)
            {
                errors.Add(new NamedOwner(token.GetToken().Span, string.Format("Unknown color value ({0})", dimension.ToString())));
                return null;
            }

            // One length on its own, ended by the end of input or by a semicolon, is returned at
            // once without the trailing check.
            Length first = Length.FromSource(dimension.GetValueSource(), unitKind);
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                return PageRule2.PageSize.Create(first);
            }

            ComponentValue secondToken = reader.Consume();
            if (secondToken.GetKind() != ComponentValueKind.Token)
            {
                errors.Add(new NamedOwner(secondToken.GetRawValue(), string.Format("Multiple lines detected while reading for background color ({0} -\\> {1:line}) when reading color value ({2})", dimension.ToString(), secondToken.GetKind().ToString(), secondToken.ToString())));
                return null;
            }

            if (secondToken.GetToken().Span == CssTokenKind.SemicolonToken)
            {
                // Consume has already taken the semicolon, so Rewind(1) restores it for the
                // caller.
                reader.Rewind(1);
                return PageRule2.PageSize.Create(first);
            }

            // A second component after a length must be another length; a keyword here is an
            // error.
            if (secondToken.GetToken().Span != CssTokenKind.DimensionToken)
            {
                errors.Add(new NamedOwner(secondToken.GetRawValue(), string.Format("Unexpected token (kind={0}): ({1}) when reading background color ({2})", secondToken.GetToken().Span.ToString(), secondToken.GetToken().ToString(), dimension.ToString())));
                return null;
            }

            DimensionToken secondDimension = (DimensionToken)secondToken.GetToken();
            // The second length gets the same sign and unit checks as the first.
            if (secondDimension.GetValueSource().GetSign() == NumericValue.SignKind.Minus)
            {
                errors.Add(new NamedOwner(((CssValue)secondDimension).Span, string.Format("Invalid background color value (unit={0}):{1}", dimension.ToString(), secondDimension.ToString())));
                return null;
            }

            Length.Unit secondUnitKind = Length.GetUnitFromName(secondDimension.GetUnit());
            if (secondUnitKind == Length.Unit.Undefined)
            {
                errors.Add(new NamedOwner(((CssValue)secondDimension).Span, string.Format("Unknown background color value (unit={0}): ({1})", dimension.ToString(), secondDimension.ToString())));
                return null;
            }

            Length second = Length.FromSource(secondDimension.GetValueSource(), secondUnitKind);
            // Example: "10px 20px;" reads 10px and then 20px and builds Create(first, second); the
            // trailing check then peeks the semicolon and returns the size.
            return ParsePosition(reader, errors, PageRule2.PageSize.Create(first, second));
        }

        errors.Add(new NamedOwner(token.GetRawValue(), string.Format("Unexpected token (kind={0}): ({1})", token.GetToken().Span.ToString(), token.GetToken().ToString())));
        return null;
    }

    /// <summary>
    /// An orientation has already been read: this accepts the end, a semicolon, or one page name,
    /// and passes the combined size to the trailing check, so a third identifier fails.
    /// </summary>
    private static PageRule2.PageSize? ParsePosition(ComponentValueReader reader, ValueItemList errors, PageRule2.PageSize.PageOrientation orientation)
    {
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            return PageRule2.PageSize.Create(orientation);
        }

        // Peek leaves the semicolon unconsumed, unlike the rewind used in the first overload.
        if (reader.Peek().GetKind() == ComponentValueKind.Token && reader.Peek().GetToken().Span == CssTokenKind.SemicolonToken)
        {
            return PageRule2.PageSize.Create(orientation);
        }

        ComponentValue nextToken = reader.Consume();
        if (nextToken.GetKind() != ComponentValueKind.Token)
        {
            errors.Add(new NamedOwner(nextToken.GetRawValue(), string.Format("Multiple lines detected while reading for background color ({0} -\\> {1:line}) when reading color keyword \"{2}\"", orientation, nextToken.GetKind().ToString(), nextToken.ToString())));
            return null;
        }

        if (nextToken.GetToken().Span != CssTokenKind.IdentifierToken)
        {
            errors.Add(new NamedOwner(nextToken.GetRawValue(), string.Format("Unexpected token (kind={0}): ({1}) when reading background color for color keyword \"{2}\"", orientation, nextToken.GetToken().Span.ToString(), nextToken.GetToken().ToString())));
            return null;
        }

        string identifier = ((IdentifierValue)nextToken.GetToken()).GetIdentifier();
        PageRule2.PageMarginBox pageName = PageRule2.PageMarginBox.Parse(identifier);
        if (pageName == PageRule2.PageMarginBox.None)
        {
            errors.Add(new NamedOwner(nextToken.GetRawValue(), string.Format("Unexpected identifier token \"{0}\" when reading background color value", identifier, orientation)));
            return null;
        }

        return ParsePosition(reader, errors, PageRule2.PageSize.Create(pageName, orientation));
    }

    /// <summary>
    /// A page name has already been read: this accepts the end, a semicolon, or one orientation
    /// keyword, matched against the same resolved strings as the first overload, before the
    /// trailing check.
    /// </summary>
    private static PageRule2.PageSize? ParsePosition(ComponentValueReader reader, ValueItemList errors, PageRule2.PageMarginBox pageName)
    {
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            return PageRule2.PageSize.Create(pageName);
        }

        if (reader.Peek().GetKind() == ComponentValueKind.Token && reader.Peek().GetToken().Span == CssTokenKind.SemicolonToken)
        {
            return PageRule2.PageSize.Create(pageName);
        }

        ComponentValue nextToken = reader.Consume();
        if (nextToken.GetKind() != ComponentValueKind.Token)
        {
            // These messages come from StringResolver and receive the page name, the component
            // kind and the component text as format arguments.
            errors.Add(new NamedOwner(nextToken.GetRawValue(), string.Format(StringResolver.GetString(-1069145561), pageName, nextToken.GetKind().ToString(), nextToken.ToString())));
            return null;
        }

        if (nextToken.GetToken().Span != CssTokenKind.IdentifierToken)
        {
            errors.Add(new NamedOwner(nextToken.GetRawValue(), string.Format(StringResolver.GetString(-1069144736), pageName, nextToken.GetToken().Span.ToString(), nextToken.GetToken().ToString())));
            return null;
        }

        string identifier = ((IdentifierValue)nextToken.GetToken()).GetIdentifier();
        if (string.Equals(StringResolver.GetString(-1069045781), identifier, StringComparison.OrdinalIgnoreCase))
        {
            return ParsePosition(reader, errors, PageRule2.PageSize.Create(pageName, PageRule2.PageSize.PageOrientation.Portrait));
        }

        if (string.Equals(StringResolver.GetString(-1069045797), identifier, StringComparison.OrdinalIgnoreCase))
        {
            return ParsePosition(reader, errors, PageRule2.PageSize.Create(pageName, PageRule2.PageSize.PageOrientation.Landscape));
        }

        // Any identifier other than the two orientation keywords is an error here, including a
        // second page name.
        errors.Add(new NamedOwner(nextToken.GetRawValue(), string.Format(StringResolver.GetString(-1069144994), pageName, identifier)));
        return null;
    }

    /// <summary>
    /// This is the last step for the Empty keyword and for every combined result. The size is
    /// returned only if the input is used up or the next token is a semicolon; any other component
    /// is reported by peeking, without consuming it.
    /// </summary>
    private static PageRule2.PageSize? ParsePosition(ComponentValueReader reader, ValueItemList errors, PageRule2.PageSize pageSize)
    {
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            return pageSize;
        }

        if (reader.Peek().GetKind() == ComponentValueKind.Token && reader.Peek().GetToken().Span == CssTokenKind.SemicolonToken)
        {
            return pageSize;
        }

        errors.Add(new NamedOwner(reader.Peek().GetRawValue(), string.Format("Background color keyword has already been set either with an integer or a keyword... {{color: {0}; background-color: {1} {2}}}", pageSize.GetKeyword(), reader.Peek().GetKind().ToString(), reader.Peek().ToString())));
        return null;
    }
}

/// <summary>
/// Turns CSS text into an IEmbeddedImage. The text is normalized and tokenized, the tokens are
/// grouped into component values, and the first non-whitespace value must be a function block. The
/// function's name then picks the parser. Two names go to ParseLinearGradient, one with the
/// repeating flag clear and one with it set. Two other names go to GradientParser.ParseGradient in
/// the same way. ParseLinearGradient reads an optional direction prefix: a keyword followed by one
/// or two sides, or a dimension read as an Angle. It then hands the remaining values to
/// TokenValueListParser. Every rejection appends a NamedOwner to the shared errors list and returns
/// null, except blank input in ParseString, which returns null silently.
/// </summary>
internal static class CssParser {
    /// <summary>
    /// Blank text returns null without adding anything to errors. Otherwise each component value
    /// read from the token stream is collected, and the list is passed on to ParseTokens.
    /// </summary>
    internal static IEmbeddedImage ParseString(string text, ValueItemList errors) {
        if (StringHelpers.IsBlank(text)) {
            return null;
        }
        TokenReader reader = CssTokenizer.Tokenize(TextNormalizer.NormalizeText(text));
        System.Collections.Generic.List<ComponentValue> values = new System.Collections.Generic.List<ComponentValue>();
        // The loop depends on ParseComponentValue advancing the reader on every call. Null results
        // are dropped rather than stored.
        while (!reader.AtEnd()) {
            ComponentValue value = CssParser2.ParseComponentValue(reader);
            if (value != null) {
                values.Add(value);
            }
        }
        return ParseTokens(values, errors);
    }
    /// <summary>
    /// Only the first non-whitespace value is examined. Any values after that function block are
    /// ignored and never reported. An empty list is reported with a null location, because there is
    /// no value to point at.
    /// </summary>
    internal static IEmbeddedImage ParseTokens(System.Collections.Generic.List<ComponentValue> values, ValueItemList errors) {
        if (CollectionHelpers.IsEmpty<ComponentValue>(values)) {
            errors.Add(new NamedOwner(null, StringResolver.Resolve(-1069050665)));
            return null;
        }
        ComponentValueReader reader = new ComponentValueReader(values);
        // The number of whitespace values skipped is formatted into the message used when the list
        // holds nothing else.
        byte skipped = reader.ConsumeWhitespace();
        if (reader.IsAtEnd()) {
            errors.Add(new NamedOwner(null, string.Format(StringResolver.Resolve(-1069050710), skipped)));
            return null;
        }
        ComponentValue first = reader.Consume();
        // Any kind other than a function block is rejected, and the message includes the kind's
        // name.
        if (first.GetKind() != ComponentValue.BlockKind.FunctionBlock) {
            errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.Resolve(-1069050853), first.GetKind().ToString())));
            return null;
        }
        return ParseFunction(first.GetFunctionBlock(), errors);
    }
    /// <summary>
    /// An empty argument list is reported at the function's span. The name comparisons ignore case.
    /// A name matching none of the four is reported with that name, and null is returned.
    /// </summary>
    internal static IEmbeddedImage ParseFunction(ArgumentList function, ValueItemList errors) {
        if (CollectionHelpers.IsEmpty<ComponentValue>(function.GetArguments())) {
            errors.Add(new NamedOwner(function.GetSpan(), StringResolver.Resolve(-1069049883)));
            return null;
        }
        string name = function.GetTarget().GetName();
        if (string.Equals(name, StringResolver.Resolve(-1069049955), System.StringComparison.OrdinalIgnoreCase)) {
            return ParseLinearGradient(function.GetArguments(), false, errors);
        }
        if (string.Equals(name, StringResolver.Resolve(-1069049945), System.StringComparison.OrdinalIgnoreCase)) {
            return ParseLinearGradient(function.GetArguments(), true, errors);
        }
        if (string.Equals(name, StringResolver.Resolve(-1069050041), System.StringComparison.OrdinalIgnoreCase)) {
            return GradientParser.ParseGradient(function.GetArguments(), false, errors);
        }
        if (string.Equals(name, StringResolver.Resolve(-1069050007), System.StringComparison.OrdinalIgnoreCase)) {
            return GradientParser.ParseGradient(function.GetArguments(), true, errors);
        }
        errors.Add(new NamedOwner(function.GetSpan(), string.Format(StringResolver.Resolve(-1069050103), name)));
        return null;
    }
    /// <summary>
    /// Accepts three shapes. The first is a keyword identifier, whitespace, a side, and then either
    /// a comma or whitespace plus a second side followed by a comma. The second is a dimension
    /// parsed as an Angle followed by a comma. Anything else means the whole argument list is
    /// treated as the value list. The repeating flag is stored on the builder before parsing
    /// starts.
    /// </summary>
    private static BorderRadius ParseLinearGradient(System.Collections.Generic.List<ComponentValue> arguments, bool repeating, ValueItemList errors) {
        ShorthandValueBuilder builder = new ShorthandValueBuilder();
        builder.SetFlag(repeating);
        ComponentValueReader reader = new ComponentValueReader(arguments);
        int skipped = reader.ConsumeWhitespace();
        ComponentValue first = reader.Consume();
        // ParseFunction rejects empty argument lists before this is called, so arguments[Count -
        // 1] exists. When every argument is whitespace, the error is anchored on that last
        // argument.
        if (first == null) {
            errors.Add(new NamedOwner(arguments[arguments.Count - 1].GetRawValue(), string.Format(StringResolver.Resolve(-1069050172), skipped)));
            return null;
        }
        if (first.GetKind() == ComponentValue.BlockKind.PreservedToken) {
            if (first.GetToken().GetTokenKind() == CssTokenKind.IdentToken && ((IdentifierValue)first.GetToken()).GetName().Equals(StringResolver.Resolve(-1069076642), System.StringComparison.OrdinalIgnoreCase)) {
                // After the keyword, the very next value must be a whitespace token and the one
                // after it an identifier. ConsumeWhitespace is not called here.
                ComponentValue separator = reader.Consume();
                if (separator == null) {
                    errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.Resolve(-1069050235), first, first.GetKind())));
                    return null;
                }
                if (separator.GetKind() != ComponentValue.BlockKind.PreservedToken || separator.GetToken().GetTokenKind() != CssTokenKind.WhitespaceToken) {
                    errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069050264), separator.ToString())));
                    return null;
                }
                ComponentValue firstSide = reader.Consume();
                if (firstSide == null) {
                    errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069050235), separator, separator.GetKind())));
                    return null;
                }
                if (firstSide.GetKind() != ComponentValue.BlockKind.PreservedToken) {
                    errors.Add(new NamedOwner(firstSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053566), firstSide.ToString())));
                    return null;
                }
                if (firstSide.GetToken().GetTokenKind() != CssTokenKind.IdentToken) {
                    errors.Add(new NamedOwner(firstSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053649), firstSide.GetToken().GetTokenKind().ToString())));
                    return null;
                }
                // The side name is matched case-insensitively against four identifiers that map to
                // Top, Right, Bottom and Left. Any other name is rejected.
                string firstSideName = ((IdentifierValue)firstSide.GetToken()).GetName();
                GalnoRas.Editor.HtmlCss.Css.DataTypes.Side firstSideValue;
                if (string.Equals(StringResolver.Resolve(-1069049735), firstSideName, System.StringComparison.OrdinalIgnoreCase)) {
                    firstSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top;
                } else if (string.Equals(StringResolver.Resolve(-1069068648), firstSideName, System.StringComparison.OrdinalIgnoreCase)) {
                    firstSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right;
                } else if (string.Equals(StringResolver.Resolve(-1069049737), firstSideName, System.StringComparison.OrdinalIgnoreCase)) {
                    firstSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom;
                } else if (string.Equals(StringResolver.Resolve(-1069068612), firstSideName, System.StringComparison.OrdinalIgnoreCase)) {
                    firstSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left;
                } else {
                    errors.Add(new NamedOwner(firstSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053795), firstSideName)));
                    return null;
                }
                // The value after the first side chooses the form: a comma ends a one-side
                // direction, and whitespace starts a two-side corner.
                ComponentValue next = reader.Consume();
                if (next == null) {
                    errors.Add(new NamedOwner(firstSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069050235), firstSide, firstSide.GetKind())));
                    return null;
                }
                // One-side form. Whitespace after the comma is skipped before the value list is
                // read. The bool returned by TryParseValueList is not checked, so problems it
                // finds show up only in errors and Build still runs.
                if (next.GetKind() == ComponentValue.BlockKind.PreservedToken && next.GetToken().GetTokenKind() == CssTokenKind.CommaToken) {
                    builder.SetSide(firstSideValue);
                    reader.ConsumeWhitespace();
                    TokenValueListParser.TryParseValueList(reader, builder, errors);
                    return builder.Build();
                }
                // Whitespace between the first side and the comma also lands here. The comma is
                // then read as secondSide, fails the identifier check, and is reported.
                if (next.GetKind() == ComponentValue.BlockKind.PreservedToken && next.GetToken().GetTokenKind() == CssTokenKind.WhitespaceToken) {
                    ComponentValue secondSide = reader.Consume();
                    if (secondSide == null) {
                        errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069050235), next, next.GetKind())));
                        return null;
                    }
                    if (secondSide.GetKind() != ComponentValue.BlockKind.PreservedToken) {
                        errors.Add(new NamedOwner(secondSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053926), secondSide.ToString())));
                        return null;
                    }
                    if (secondSide.GetToken().GetTokenKind() != CssTokenKind.IdentToken) {
                        errors.Add(new NamedOwner(secondSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053012), secondSide.GetToken().GetTokenKind().ToString())));
                        return null;
                    }
                    string secondSideName = ((IdentifierValue)secondSide.GetToken()).GetName();
                    GalnoRas.Editor.HtmlCss.Css.DataTypes.Side secondSideValue;
                    if (string.Equals(StringResolver.Resolve(-1069049735), secondSideName, System.StringComparison.OrdinalIgnoreCase)) {
                        secondSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top;
                    } else if (string.Equals(StringResolver.Resolve(-1069068648), secondSideName, System.StringComparison.OrdinalIgnoreCase)) {
                        secondSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right;
                    } else if (string.Equals(StringResolver.Resolve(-1069049737), secondSideName, System.StringComparison.OrdinalIgnoreCase)) {
                        secondSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom;
                    } else if (string.Equals(StringResolver.Resolve(-1069068612), secondSideName, System.StringComparison.OrdinalIgnoreCase)) {
                        secondSideValue = GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left;
                    } else {
                        errors.Add(new NamedOwner(secondSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053140), secondSideName)));
                        return null;
                    }
                    // ToCorner ignores order: Top then Left and Left then Top both give TopLeft.
                    // Two equal or opposite sides, such as Top and Bottom, give null and are
                    // reported with both sides.
                    System.Nullable<GalnoRas.Editor.HtmlCss.Css.DataTypes.Corner> corner = ToCorner(firstSideValue, secondSideValue);
                    if (!corner.HasValue) {
                        errors.Add(new NamedOwner(secondSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069053277), firstSideValue, secondSideValue)));
                        return null;
                    }
                    builder.SetCorner(corner.Value);
                    // Unlike the one-side form, whitespace is allowed between the second side and
                    // the comma.
                    reader.ConsumeWhitespace();
                    ComponentValue comma = reader.Consume();
                    if (comma == null) {
                        errors.Add(new NamedOwner(secondSide.GetRawValue(), string.Format(StringResolver.Resolve(-1069050235), secondSide, secondSide.GetKind())));
                        return null;
                    }
                    if (comma.GetKind() != ComponentValue.BlockKind.PreservedToken || comma.GetToken().GetTokenKind() != CssTokenKind.CommaToken) {
                        errors.Add(new NamedOwner(comma.GetRawValue(), string.Format(StringResolver.Resolve(-1069053422), comma.ToString(), comma.GetKind())));
                        return null;
                    }
                    reader.ConsumeWhitespace();
                    TokenValueListParser.TryParseValueList(reader, builder, errors);
                    return builder.Build();
                }
                errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069052428), next.ToString(), next.GetKind())));
                return null;
            }
            // The dimension token's text goes through Angle.TryParse. A failure is reported at the
            // token's span, not at its raw value.
            if (first.GetToken().GetTokenKind() == CssTokenKind.DimensionToken) {
                string angleText = ((DimensionToken)first.GetToken()).ToString();
                Angle angle;
                if (!Angle.TryParse(angleText, out angle)) {
                    errors.Add(new NamedOwner(first.GetToken().Span(), string.Format(StringResolver.Resolve(-1069052558), angleText)));
                    return null;
                }
                builder.SetAngle(angle);
                // Whitespace is optional both before and after the comma that follows the angle.
                reader.ConsumeWhitespace();
                ComponentValue comma = reader.Consume();
                if (comma == null) {
                    errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.Resolve(-1069050235), first, first.GetKind())));
                    return null;
                }
                if (comma.GetKind() != ComponentValue.BlockKind.PreservedToken || comma.GetToken().GetTokenKind() != CssTokenKind.CommaToken) {
                    errors.Add(new NamedOwner(comma.GetRawValue(), string.Format(StringResolver.Resolve(-1069052639), comma.ToString(), comma.GetKind())));
                    return null;
                }
                reader.ConsumeWhitespace();
                TokenValueListParser.TryParseValueList(reader, builder, errors);
                return builder.Build();
            }
        }
        // Steps back over the single value consumed as first, so it becomes part of the value
        // list. This path is taken for a non-preserved first value, or a preserved token that is
        // neither the keyword nor a dimension. Leading whitespace skipped earlier stays consumed.
        reader.Rewind(1);
        TokenValueListParser.TryParseValueList(reader, builder, errors);
        return builder.Build();
    }
    /// <summary>
    /// Returns a corner only for one vertical side paired with one horizontal side, in either
    /// order. Every other pairing returns null.
    /// </summary>
    private static System.Nullable<GalnoRas.Editor.HtmlCss.Css.DataTypes.Corner> ToCorner(GalnoRas.Editor.HtmlCss.Css.DataTypes.Side first, GalnoRas.Editor.HtmlCss.Css.DataTypes.Side second) {
        if (first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left || first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top) {
            return GalnoRas.Editor.HtmlCss.Css.DataTypes.Corner.TopLeft;
        }
        if (first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right || first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top) {
            return GalnoRas.Editor.HtmlCss.Css.DataTypes.Corner.TopRight;
        }
        if (first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left || first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom) {
            return GalnoRas.Editor.HtmlCss.Css.DataTypes.Corner.BottomLeft;
        }
        if (first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right || first == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right && second == GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom) {
            return GalnoRas.Editor.HtmlCss.Css.DataTypes.Corner.BottomRight;
        }
        return null;
    }
}

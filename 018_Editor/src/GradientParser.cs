/*
 * Turns the component values inside a radial gradient's parentheses into a RadialGradientShape, or
 * returns null after recording an error in the caller's list. ParseGradient looks at the first
 * non-whitespace value. A function block or a color goes straight to TokenValueListParser. A
 * position, size or shape keyword passes the shared reader and ShapeBuilder to ParsePosition,
 * ParseSize or ParseShape, which can hand off to one another. Each helper consumes its prefix,
 * stores what it read on the builder, and ends with a comma and a list parse that must leave the
 * builder with more than one entry. ClassifyValue decides what a single value could start, and the
 * helpers use it for their branching.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static partial class GradientParser
{
    /// <summary>
    /// Returns null only after adding at least one entry to errors. flag reaches the builder before
    /// anything is read. Every helper shares the same reader, so its cursor position is the handoff
    /// between steps.
    /// </summary>
    internal static RadialGradientShape ParseGradient(System.Collections.Generic.List<ComponentValue> values, bool flag, ValueItemList errors)
    {
        // This one builder is filled in by every step: extent, radii, ending shape and scale.
        // Values set early are still there when BuildShape runs at the end.
        ShapeBuilder builder = new ShapeBuilder();
        builder.SetFlag(flag);
        ComponentValueReader reader = new ComponentValueReader(values);
        reader.ConsumeWhitespace();
        ComponentValue first = reader.Consume();
        // Null here means the list was empty or held only whitespace.
        if (first == null)
        {
            errors.Add(new NamedOwner(null, StringResolver.GetString(-1069040861)));
            return null;
        }
        // This test comes before ClassifyValue, so any function block goes to the list parser, not
        // only one the color parser accepts.
        if (first.GetKind() == ComponentValue.BlockKind.FunctionBlock)
        {
            // Step back one so the consumed value is the first item the list parser reads. Without
            // this the first list entry would be skipped and the count would come out one short.
            reader.Rewind(1);
            TokenValueListParser.TryParseValueList(reader, builder, errors);
            // HasMultiple is the success test in every list branch. A list that yields a single
            // entry is reported with the count that GetCount gives.
            if (!builder.HasMultiple())
            {
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069040933), (object)first.GetFunctionBlock().GetNameToken().GetName(), (object)builder.GetCount())));
                return null;
            }
            return builder.BuildShape();
        }
        if (first.GetKind() == ComponentValue.BlockKind.SimpleBlock)
        {
            errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069041137), (object)first.GetSimpleBlock().ToString())));
            return null;
        }
        // Only plain tokens reach this point, since both block kinds have already returned.
        GradientKind kind = ClassifyValue(first);
        if (kind == GradientKind.Color)
        {
            reader.Rewind(1);
            TokenValueListParser.TryParseValueList(reader, builder, errors);
            if (!builder.HasMultiple())
            {
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069040165), (object)first.GetToken().GetTokenKind(), (object)builder.GetCount())));
                return null;
            }
            return builder.BuildShape();
        }
        if (kind == GradientKind.Position)
        {
            // ClassifyValue returns Position and Shape only for Name tokens, so these casts to
            // IdentifierValue hold.
            return ParsePosition((IdentifierValue)(object)first.GetToken(), true, reader, builder, errors);
        }
        if (kind == GradientKind.Size)
        {
            // Unspecified, because no shape keyword has been read yet, so neither the circle nor
            // the ellipse rule in the radius checks can fire.
            return ParseSize(first.GetToken(), true, RadialGradientShape.EndingShapeType.Unspecified, reader, builder, errors);
        }
        if (kind == GradientKind.Shape)
        {
            return ParseShape((IdentifierValue)(object)first.GetToken(), reader, builder, errors);
        }
        errors.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069040384), (object)first.GetKind(), (object)first.ToString())));
        return null;
    }

    /// <summary>
    /// The order of the tests matters. Simple blocks are Unknown before the color probe runs. The
    /// probe runs before the function-block test, so a function the color parser accepts is Color
    /// and any other function is Unknown. The probe reports into ValueItemList.Empty, not the
    /// caller's list.
    /// </summary>
    private static GradientKind ClassifyValue(ComponentValue value)
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069040407));
        }
        if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock)
        {
            return GradientKind.Unknown;
        }
        if (ColorParser.ParseColorBlock(value, ValueItemList.Empty) != null)
        {
            return GradientKind.Color;
        }
        if (value.GetKind() == ComponentValue.BlockKind.FunctionBlock)
        {
            return GradientKind.Unknown;
        }
        Token token = value.GetToken();
        // Name comparisons ignore case. One name maps to Position, two to Shape and four to Size.
        // Any other name is Unknown, as is any token kind other than names and the three numeric
        // kinds.
        if (token.GetTokenKind() == CssTokenKind.Name)
        {
            string name = ((IdentifierValue)(object)token).GetName();
            if (string.Equals(StringResolver.GetString(-1069040410), name, System.StringComparison.OrdinalIgnoreCase))
            {
                return GradientKind.Position;
            }
            if (string.Equals(StringResolver.GetString(-1069055427), name, System.StringComparison.OrdinalIgnoreCase) || string.Equals(StringResolver.GetString(-1069054520), name, System.StringComparison.OrdinalIgnoreCase))
            {
                return GradientKind.Shape;
            }
            if (string.Equals(StringResolver.GetString(-1069055377), name, System.StringComparison.OrdinalIgnoreCase) || string.Equals(StringResolver.GetString(-1069055364), name, System.StringComparison.OrdinalIgnoreCase) || string.Equals(StringResolver.GetString(-1069055481), name, System.StringComparison.OrdinalIgnoreCase) || string.Equals(StringResolver.GetString(-1069055445), name, System.StringComparison.OrdinalIgnoreCase))
            {
                return GradientKind.Size;
            }
        }
        else if (token.GetTokenKind() == CssTokenKind.DimensionToken || token.GetTokenKind() == CssTokenKind.NumberToken || token.GetTokenKind() == CssTokenKind.PercentageToken)
        {
            // Numeric tokens count as Size whatever their unit or sign. ParseSize and
            // ValidateSingleRadius do those checks.
            return GradientKind.Size;
        }
        return GradientKind.Unknown;
    }

    /// <summary>
    /// keyword has already been consumed. This method reads the position after it, then requires a
    /// comma and a color list. isFirst only picks the context text used in messages. The position
    /// is stored with SetScale before the list is parsed.
    /// </summary>
    private static RadialGradientShape ParsePosition(IdentifierValue keyword, bool isFirst, ComponentValueReader reader, ShapeBuilder builder, ValueItemList errors)
    {
        string context = isFirst ? StringResolver.GetString(-1069068652) : StringResolver.GetString(-1069040387);
        reader.ConsumeWhitespace();
        // A position keyword with nothing after it is an error.
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069040497), (object)context)));
            return null;
        }
        // This call moves the shared reader past the position values. On failure, the error span
        // runs from just past the keyword's parent to the end of the last value read.
        BackgroundPosition2? position = BorderShorthandParser.ParseComponent(reader, errors);
        if (!position.HasValue)
        {
            errors.Add(new NamedOwner(TextSpan.Create(((NamedDeclarationBase)keyword).GetParent().Source(), ((NamedDeclarationBase)keyword).GetParent().End() + 1, reader.Previous().GetRawValue().End()), string.Format(StringResolver.GetString(-1069040531), (object)context)));
            return null;
        }
        // A position with nothing after it fails, because the color list is required.
        if (reader.Peek() == null)
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069039672), (object)context, (object)position.Value.ToString())));
            return null;
        }
        // Only a comma may follow the position. Any other value, such as a size or shape keyword,
        // is reported below, so the position must come last before the list.
        if (reader.Peek().GetKind() == ComponentValue.BlockKind.Token && reader.Peek().GetToken().GetTokenKind() == CssTokenKind.CommaToken)
        {
            builder.SetScale(position.Value);
            reader.Consume();
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069039857), (object)context, (object)position.Value.ToString())));
                return null;
            }
            TokenValueListParser.TryParseValueList(reader, builder, errors);
            if (!builder.HasMultiple())
            {
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069040007), (object)context, (object)position.Value.ToString(), (object)builder.GetCount())));
                return null;
            }
            return builder.BuildShape();
        }
        errors.Add(new NamedOwner(reader.Peek().GetRawValue(), string.Format(StringResolver.GetString(-1069043286), new object[]{
            context,
            position.Value.ToString(),
            reader.Peek().ToString(),
            reader.Peek().GetKind().ToString()
        })));
        return null;
    }

    /// <summary>
    /// Checks a lone length used as a radius. It rejects, in order, a unitless non-zero number, a
    /// percentage, a negative value, and an Ellipse ending shape, and reports only the first
    /// failure. Unitless zero passes, and so do Unspecified and Circle shapes. The ellipse error
    /// points at the token; the others point at the value.
    /// </summary>
    private static bool ValidateSingleRadius(Token token, RadialGradientShape.EndingShapeType shape, CssValue value, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length radius, ValueItemList errors)
    {
        if (radius.IsUnitlessNonZero)
        {
            errors.Add(new NamedOwner(value.Span(), string.Format(StringResolver.GetString(-1069043515), (object)radius.SerializeDefault())));
            return false;
        }
        else if (radius.UnitType == GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)
        {
            errors.Add(new NamedOwner(value.Span(), string.Format(StringResolver.GetString(-1069043541), (object)radius.SerializeDefault())));
            return false;
        }
        else if (radius.IsNegative)
        {
            errors.Add(new NamedOwner(value.Span(), string.Format(StringResolver.GetString(-1069043601), (object)radius.SerializeDefault())));
            return false;
        }
        else if (shape == RadialGradientShape.EndingShapeType.Ellipse)
        {
            errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.GetString(-1069043665), (object)radius.SerializeDefault())));
            return false;
        }
        return true;
    }

    /// <summary>
    /// token is the size item already consumed: a numeric token or a name. shape is the ending
    /// shape read so far and drives the radius rules. After the size, only a comma with a color
    /// list or the position keyword is accepted; a shape keyword after a size is reported.
    /// </summary>
    private static RadialGradientShape ParseSize(Token token, bool isFirst, RadialGradientShape.EndingShapeType shape, ComponentValueReader reader, ShapeBuilder builder, ValueItemList errors)
    {
        string context = isFirst ? StringResolver.GetString(-1069042860) : StringResolver.GetString(-1069042853);
        reader.ConsumeWhitespace();
        // A size with nothing after it is an error. The span is the size token itself.
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.GetString(-1069042822), (object)context, (object)token.ToString())));
            return null;
        }
        // Numeric branch. The next token decides the form: one radius then a comma, two lengths,
        // or one radius then the position keyword.
        if (token.GetTokenKind() == CssTokenKind.DimensionToken || token.GetTokenKind() == CssTokenKind.NumberToken || token.GetTokenKind() == CssTokenKind.PercentageToken)
        {
            CssValue firstValue = (CssValue)(object)token;
            // ToLength may add its own entry to errors. The entry added below also names the
            // context.
            GalnoRas.Editor.HtmlCss.Css.DataTypes.Length? firstSize = CssValue.ToLength(firstValue, errors);
            if (!firstSize.HasValue)
            {
                errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.GetString(-1069042978), (object)context, (object)firstValue.Span(), (object)firstValue.ToString())));
                return null;
            }
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                errors.Add(new NamedOwner(firstValue.Span(), string.Format(StringResolver.GetString(-1069043094), (object)context, (object)firstValue.ToString())));
                return null;
            }
            ComponentValue next = reader.Consume();
            // A block after a length is rejected before any token kind is examined.
            if (next.GetKind() != ComponentValue.BlockKind.Token)
            {
                errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069042207), (object)next.GetKind(), (object)next.ToString())));
                return null;
            }
            // One length followed by a comma is read as a single radius.
            if (next.GetToken().GetTokenKind() == CssTokenKind.CommaToken)
            {
                // The length is stored with SetEllipseSize only if it passes ValidateSingleRadius.
                // On failure that method has already recorded the error, so this simply returns
                // null.
                if (ValidateSingleRadius(token, shape, firstValue, firstSize.Value, errors))
                {
                    builder.SetEllipseSize(firstSize.Value);
                }
                else
                {
                    return null;
                }
                reader.ConsumeWhitespace();
                TokenValueListParser.TryParseValueList(reader, builder, errors);
                if (builder.HasMultiple())
                {
                    return builder.BuildShape();
                }
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069042425), (object)firstSize.Value.SerializeDefault(), (object)builder.GetCount())));
                return null;
            }
            // Two lengths in a row. Here each length is checked only for unitless non-zero and
            // negative values, so percentages pass, unlike the single-radius path. For example,
            // 50% then 20px passes both checks and is stored with SetCircleSize.
            if (next.GetToken().GetTokenKind() == CssTokenKind.DimensionToken || next.GetToken().GetTokenKind() == CssTokenKind.NumberToken || next.GetToken().GetTokenKind() == CssTokenKind.PercentageToken)
            {
                if (firstSize.Value.IsUnitlessNonZero)
                {
                    errors.Add(new NamedOwner(firstValue.Span(), string.Format(StringResolver.GetString(-1069042525), (object)context, (object)firstSize.Value.SerializeDefault())));
                    return null;
                }
                if (firstSize.Value.IsNegative)
                {
                    errors.Add(new NamedOwner(firstValue.Span(), string.Format(StringResolver.GetString(-1069042655), (object)context, (object)firstSize.Value.SerializeDefault())));
                    return null;
                }
                CssValue secondValue = (CssValue)(object)next.GetToken();
                GalnoRas.Editor.HtmlCss.Css.DataTypes.Length? secondSize = CssValue.ToLength(secondValue, errors);
                if (!secondSize.HasValue)
                {
                    errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069041775), new object[]{
                        context,
                        firstSize.Value.SerializeDefault(),
                        secondValue.Span(),
                        secondValue.ToString()
                    })));
                    return null;
                }
                if (secondSize.Value.IsUnitlessNonZero)
                {
                    errors.Add(new NamedOwner(secondValue.Span(), string.Format(StringResolver.GetString(-1069041956), (object)secondSize.Value.SerializeDefault())));
                    return null;
                }
                if (secondSize.Value.IsNegative)
                {
                    errors.Add(new NamedOwner(secondValue.Span(), string.Format(StringResolver.GetString(-1069042002), (object)secondSize.Value.SerializeDefault())));
                    return null;
                }
                // A pair of lengths is refused after a circle keyword. Ellipse and Unspecified
                // pass.
                if (shape == RadialGradientShape.EndingShapeType.Circle)
                {
                    errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.GetString(-1069042070), (object)firstSize.Value.SerializeDefault(), (object)secondSize.Value.SerializeDefault())));
                    return null;
                }
                // The pair is stored before the next value is examined. After it, a comma leads to
                // the color list, the position keyword goes to ParsePosition, and anything else is
                // reported.
                builder.SetCircleSize(firstSize.Value, secondSize.Value);
                reader.ConsumeWhitespace();
                if (reader.IsAtEnd())
                {
                    errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069045371), (object)context, (object)firstSize.Value.SerializeDefault(), (object)secondSize.Value.SerializeDefault())));
                    return null;
                }
                ComponentValue following = reader.Consume();
                if (following.GetKind() != ComponentValue.BlockKind.Token)
                {
                    errors.Add(new NamedOwner(following.GetRawValue(), string.Format(StringResolver.GetString(-1069045399), (object)following.GetKind(), (object)following.ToString())));
                    return null;
                }
                if (following.GetToken().GetTokenKind() == CssTokenKind.CommaToken)
                {
                    reader.ConsumeWhitespace();
                    if (reader.IsAtEnd())
                    {
                        errors.Add(new NamedOwner(following.GetRawValue(), string.Format(StringResolver.GetString(-1069045533), (object)context, (object)firstSize.Value.SerializeDefault(), (object)secondSize.Value.SerializeDefault())));
                        return null;
                    }
                    TokenValueListParser.TryParseValueList(reader, builder, errors);
                    if (builder.HasMultiple())
                    {
                        return builder.BuildShape();
                    }
                    errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069045749), (object)firstSize.Value.SerializeDefault(), (object)secondSize.Value.SerializeDefault(), (object)builder.GetCount())));
                    return null;
                }
                if (ClassifyValue(following) == GradientKind.Position)
                {
                    return ParsePosition((IdentifierValue)(object)following.GetToken(), false, reader, builder, errors);
                }
                errors.Add(new NamedOwner(following.GetRawValue(), string.Format(StringResolver.GetString(-1069044821), new object[]{
                    context,
                    firstSize.Value.SerializeDefault(),
                    secondSize.Value.SerializeDefault(),
                    following.GetToken().GetTokenKind(),
                    following.GetToken().ToString()
                })));
                return null;
            }
            // A length followed directly by the position keyword is validated and stored exactly
            // as in the comma case.
            if (ClassifyValue(next) == GradientKind.Position)
            {
                if (ValidateSingleRadius(token, shape, firstValue, firstSize.Value, errors))
                {
                    builder.SetEllipseSize(firstSize.Value);
                }
                else
                {
                    return null;
                }
                return ParsePosition((IdentifierValue)(object)next.GetToken(), false, reader, builder, errors);
            }
            errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069045045), new object[]{
                context,
                firstSize.Value.SerializeDefault(),
                next.GetToken().GetTokenKind(),
                next.GetToken().ToString()
            })));
            return null;
        }
        // The four names mapped here are the same four that ClassifyValue labels Size. The extent
        // is set on the builder before anything after it is read.
        if (token.GetTokenKind() == CssTokenKind.Name)
        {
            IdentifierValue keyword = (IdentifierValue)(object)token;
            string name = keyword.GetName();
            RadialGradientShape.Extent extent;
            if (string.Equals(StringResolver.GetString(-1069055377), name, System.StringComparison.OrdinalIgnoreCase))
            {
                extent = RadialGradientShape.Extent.ClosestSide;
            }
            else if (string.Equals(StringResolver.GetString(-1069055364), name, System.StringComparison.OrdinalIgnoreCase))
            {
                extent = RadialGradientShape.Extent.ClosestCorner;
            }
            else if (string.Equals(StringResolver.GetString(-1069055481), name, System.StringComparison.OrdinalIgnoreCase))
            {
                extent = RadialGradientShape.Extent.FarthestSide;
            }
            else if (string.Equals(StringResolver.GetString(-1069055445), name, System.StringComparison.OrdinalIgnoreCase))
            {
                extent = RadialGradientShape.Extent.FarthestCorner;
            }
            else
            {
                errors.Add(new NamedOwner(((NamedDeclarationBase)keyword).GetParent(), string.Format(StringResolver.GetString(-1069045133), (object)context, (object)name)));
                return null;
            }
            builder.SetExtent(extent);
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                errors.Add(new NamedOwner(((NamedDeclarationBase)keyword).GetParent(), string.Format(StringResolver.GetString(-1069044237), (object)context, (object)name)));
                return null;
            }
            ComponentValue next = reader.Consume();
            if (next.GetKind() != ComponentValue.BlockKind.Token)
            {
                errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069044466), new object[]{
                    context,
                    name,
                    next.GetKind(),
                    next.ToString()
                })));
                return null;
            }
            // A comma after the extent hands the rest of the reader to the list parser.
            if (next.GetToken().GetTokenKind() == CssTokenKind.CommaToken)
            {
                TokenValueListParser.TryParseValueList(reader, builder, errors);
                if (builder.HasMultiple())
                {
                    return builder.BuildShape();
                }
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069044560), (object)context, (object)name, (object)builder.GetCount())));
                return null;
            }
            // A name after the extent must be the position keyword, compared ignoring case. Any
            // other name, such as a shape keyword, is reported.
            if (next.GetToken().GetTokenKind() == CssTokenKind.Name)
            {
                IdentifierValue positionKeyword = (IdentifierValue)(object)next.GetToken();
                if (string.Equals(positionKeyword.GetName(), StringResolver.GetString(-1069040410), System.StringComparison.OrdinalIgnoreCase))
                {
                    return ParsePosition(positionKeyword, false, reader, builder, errors);
                }
                errors.Add(new NamedOwner(((NamedDeclarationBase)positionKeyword).GetParent(), string.Format(StringResolver.GetString(-1069043739), (object)context, (object)name, (object)positionKeyword.GetName())));
                return null;
            }
            errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069043957), new object[]{
                context,
                name,
                next.GetToken().GetTokenKind(),
                next.GetToken().ToString()
            })));
            return null;
        }
        errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.GetString(-1069044059), (object)token.GetTokenKind(), (object)token.ToString())));
        return null;
    }

    /// <summary>
    /// keyword has already been consumed; it must be one of the two shape names, and it sets the
    /// ending shape. The value after it decides what follows: a comma means the color list, the
    /// position keyword means ParsePosition, and a size means ParseSize. A color, a second shape
    /// keyword, or anything else is reported.
    /// </summary>
    private static RadialGradientShape ParseShape(IdentifierValue keyword, ComponentValueReader reader, ShapeBuilder builder, ValueItemList errors)
    {
        if (keyword == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069044106));
        }
        string name = keyword.GetName();
        if (string.Equals(StringResolver.GetString(-1069055427), name, System.StringComparison.OrdinalIgnoreCase))
        {
            builder.SetEndingShape(RadialGradientShape.EndingShapeType.Circle);
        }
        else if (string.Equals(StringResolver.GetString(-1069054520), name, System.StringComparison.OrdinalIgnoreCase))
        {
            builder.SetEndingShape(RadialGradientShape.EndingShapeType.Ellipse);
        }
        else
        {
            errors.Add(new NamedOwner(((NamedDeclarationBase)keyword).GetParent(), string.Format(StringResolver.GetString(-1069044221), (object)name)));
            return null;
        }
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069047316), (object)name)));
            return null;
        }
        ComponentValue next = reader.Consume();
        if (next.GetKind() == ComponentValue.BlockKind.Token && next.GetToken().GetTokenKind() == CssTokenKind.CommaToken)
        {
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069047430), (object)name)));
                return null;
            }
            TokenValueListParser.TryParseValueList(reader, builder, errors);
            if (builder.HasMultiple())
            {
                return builder.BuildShape();
            }
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069047661), (object)name, (object)builder.GetCount())));
            return null;
        }
        // Classification works on the value already consumed, so each helper called below receives
        // that token directly.
        GradientKind kind = ClassifyValue(next);
        switch (kind)
        {
            case GradientKind.Position:
                // Passes true for isFirst, so messages use the same context text as a position
                // that begins the argument list.
                return ParsePosition((IdentifierValue)(object)next.GetToken(), true, reader, builder, errors);
            case GradientKind.Color:
                errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069046830), (object)name, (object)next.ToString())));
                return null;
            case GradientKind.Size:
                // Passing the ending shape just set lets the radius rules reject a single length
                // after an ellipse and a pair of lengths after a circle.
                return ParseSize(next.GetToken(), false, builder.GetEndingShape(), reader, builder, errors);
            case GradientKind.Shape:
                errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069047032), (object)name, (object)next.ToString())));
                return null;
            default:
                errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069047152), (object)name, (object)next.GetKind(), (object)next.ToString())));
                return null;
        }
    }
}

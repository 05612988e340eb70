/*
 * Turns the component values of a box-shadow declaration into a BoxShadow, reporting problems to a
 * ValueItemList instead of throwing. ParseValueList first tries a lone wide keyword; otherwise it
 * splits the input at commas and hands each group to TryParseShadow. TryParseShadow runs
 * ReadTokenGroup, which classifies each whitespace-separated component through ParseToken into a
 * ValueToken. It then runs BuildShadow, which checks the order and counts of those tokens and
 * builds a LengthBox. All stages share one reader, and each leaves it on the next comma or
 * semicolon so the caller decides what follows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.IO;

using System.Diagnostics.CodeAnalysis;
using GalnoRas.Editor.HtmlCss;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.Resource;

// Parses the box-shadow property value.
internal static partial class CssValueParser8
{
    public

        static BoxShadow ParseValueList(ComponentValueReader parser, ValueItemList errorHandler)
    {
        parser.ConsumeWhitespace();

        // Empty input, or input of only whitespace, is reported as incomplete and yields null.
        if (parser.IsAtEnd())
        {
            errorHandler.Add(new NamedOwner(parser.GetSpan(), Strings.Css_IncompleteValue));

            return null;
        }

        // First check for a keyword value. If a keyword is present, it must be the only token for a valid value.
        var current = parser.Consume();

        if (current.GetKind() == ComponentValueKind.Token && current.GetToken().GetTokenKind() == CssTokenKind.IdentToken)
        {
            var ident = ((IdentifierValue)current.GetToken()).GetName();

            // Each candidate keyword comes from IsCssWideKeyword on the matching BoxShadow
            // instance and is compared case-insensitively; an identifier matching none leaves
            // borderShorthand null and falls through to shadow parsing.
            var borderShorthand = (string.Equals(BoxShadow.None.IsCssWideKeyword(), ident, StringComparison.OrdinalIgnoreCase)) ? BoxShadow.None :
                    (string.Equals(BoxShadow.Inherit.IsCssWideKeyword(), ident, StringComparison.OrdinalIgnoreCase)) ? BoxShadow.Inherit :
                        (string.Equals(BoxShadow.Initial.IsCssWideKeyword(), ident, StringComparison.OrdinalIgnoreCase)) ? BoxShadow.Initial :
                            (string.Equals(BoxShadow.Unset.IsCssWideKeyword(), ident, StringComparison.OrdinalIgnoreCase)) ? BoxShadow.Unset :
                                null;

            if (borderShorthand != null)
            {
                parser.ConsumeWhitespace();

                if (parser.IsAtEnd())
                {
                    return borderShorthand;
                }

                // A semicolon ends the declaration: consuming it and rewinding one step leaves it
                // unread for the caller, and the keyword is still accepted.
                if (parser.Peek().GetKind() == ComponentValueKind.Token && parser.Peek().GetToken().GetTokenKind() == CssTokenKind.SemicolonToken)
                {
                    parser.Consume();
                    parser.Rewind(1);

                    return borderShorthand;
                }

                errorHandler.Add(new NamedOwner(parser.Peek().GetRawValue(), string.Format(Strings.Css_InvalidTokenFollowsToken, ident, parser.Peek().GetKind(), parser.Peek().ToString())));

                return null;
            }
        }

        // Puts back the component read for the keyword check, so shadow parsing starts at the
        // first component.
        parser.Rewind(1);

        List<LengthBox> elements = new List<LengthBox>();

        // Counts loop passes starting at 1; it only feeds the error message when no shadow parsed.
        int countCheck = 1;
        while (!parser.IsAtEnd())
        {
            var token = parser.Consume();

            // The separator left by the previous group is read here. A semicolon is put back and
            // ends the list, a comma is dropped along with following whitespace, and any other
            // component is put back to start the group.
            if (token.GetKind() == ComponentValueKind.Token && token.GetToken().GetTokenKind() == CssTokenKind.SemicolonToken)
            {
                parser.Rewind(1);
                break;
            }
            else if (token.GetKind() == ComponentValueKind.Token && token.GetToken().GetTokenKind() == CssTokenKind.CommaToken)
            {
                parser.ConsumeWhitespace();
            }
            else
            {
                parser.Rewind(1);
            }

            LengthBox element;
            // A failed group has already reported its error and is skipped, and the loop goes on
            // with the next group; e.g. "2px 2px red, 5em" still yields one shadow with one error
            // logged.
            if (TryParseShadow(parser, out element, errorHandler))
            {
                elements.Add(element);
            }

            parser.ConsumeWhitespace();

            countCheck++;
        }

        if (elements.Count > 0)
        {
            return new BoxShadow(elements);
        }

        errorHandler.Add(new NamedOwner(parser.Previous().GetRawValue(), string.Format(Strings.Css_IncorrectSingleValueCountOfProperty, countCheck)));

        return null;
    }

    /// <summary>
    /// Errors from ReadTokenGroup are already logged, so only BuildShadow's error is added here; on
    /// failure element is left at its default.
    /// </summary>
    private static bool TryParseShadow(ComponentValueReader parser, out LengthBox element, ValueItemList errorHandler)
    {
        TokenGroup group = ReadTokenGroup(parser, errorHandler);
        if (group.HasError())
        {
            element = default(LengthBox);
            return false;
        }

        KeyValuePair<LengthBox, NamedOwner> result = BuildShadow(group);
        if (result.Value != null)
        {
            errorHandler.Add(result.Value);
            element = default(LengthBox);
            return false;
        }

        element = result.Key;
        return true;
    }

    /// <summary>
    /// Classifies one component as one of the following: the inset keyword (case-insensitive), a
    /// dimension with a known unit, a plain number only when it is zero, or else anything
    /// ColorParser accepts. On failure the error comes back in Value with Key null.
    /// </summary>
    private static KeyValuePair<ValueToken, NamedOwner> ParseToken(ComponentValue value)
    {
        if (value.GetKind() == ComponentValueKind.Token)
        {
            if (value.GetToken().GetTokenKind() == CssTokenKind.IdentToken && string.Equals(Keywords.Inset, ((IdentifierValue)value.GetToken()).GetName(), StringComparison.OrdinalIgnoreCase))
            {
                return new KeyValuePair<ValueToken, NamedOwner>(new ValueToken(value.GetToken().Span()), null);
            }

            if (value.GetToken().GetTokenKind() == CssTokenKind.DimensionToken)
            {
                DimensionToken dimension = (DimensionToken)value.GetToken();
                Length.Unit unit = Length.GetUnitFromName(dimension.GetUnit());
                // Length.Unit.None marks a unit name that Length does not recognise, so the
                // dimension is reported instead of built.
                if (unit == Length.Unit.None)
                {
                    return new KeyValuePair<ValueToken, NamedOwner>(null, new NamedOwner(((CssValue)dimension).Span(), string.Format(StringResolver.Resolve(-1069026706), dimension.GetValueSource().ToString(), dimension.GetUnit())));
                }

                return new KeyValuePair<ValueToken, NamedOwner>(new ValueToken(Length.FromSource(dimension.GetValueSource(), unit), value.GetRawValue()), null);
            }

            if (value.GetToken().GetTokenKind() == CssTokenKind.NumberToken)
            {
                NumericToken number = (NumericToken)value.GetToken();
                NumericValue numberValue = number.GetValueSource();
                // Unitless numbers count as lengths only when zero, so "0" becomes a unitless
                // length and "3" is an error.
                if (!numberValue.IsZeroValue())
                {
                    return new KeyValuePair<ValueToken, NamedOwner>(null, new NamedOwner(((CssValue)number).Span(), string.Format(StringResolver.Resolve(-1069025829), numberValue.ToString())));
                }

                return new KeyValuePair<ValueToken, NamedOwner>(new ValueToken(Length.FromSource(number.GetValueSource(), Length.Unit.None), value.GetRawValue()), null);
            }
        }

        // Passing ValueItemList.Empty discards the color parser's own diagnostics. Any component
        // not handled above reaches this step, and a failure gets the generic message below.
        PackedColor? color = ColorParser.ParseColorBlock(value, ValueItemList.Empty);
        if (color.HasValue)
        {
            return new KeyValuePair<ValueToken, NamedOwner>(new ValueToken(color.Value, value.GetRawValue()), null);
        }

        return new KeyValuePair<ValueToken, NamedOwner>(null, new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069025961), value.GetKind(), value.ToString())));
    }

    /// <summary>
    /// Collects the ValueTokens of one shadow up to the next comma, semicolon or end of input,
    /// leaving any separator unread. After the first bad component it stops classifying but keeps
    /// consuming, so only one error is logged per group and the reader still ends at the separator.
    /// </summary>
    private static TokenGroup ReadTokenGroup(ComponentValueReader parser, ValueItemList errorHandler)
    {
        TokenGroup group = new TokenGroup();
        parser.ConsumeWhitespace();

        // Nothing left, as after a trailing comma, is itself an error for the group.
        if (parser.IsAtEnd())
        {
            errorHandler.Add(new NamedOwner(parser.GetSpan(), StringResolver.Resolve(-1069026109)));
            group.SetError(true);
            return group;
        }

        while (!parser.IsAtEnd())
        {
            ComponentValue value = parser.Consume();
            // Whitespace is skipped only after a non-separator token, so the rewind below steps
            // back onto the separator, not onto whitespace.

            if (value.GetKind() == ComponentValueKind.Token
                && (value.GetToken().GetTokenKind() == CssTokenKind.SemicolonToken || value.GetToken().GetTokenKind() == CssTokenKind.CommaToken))
            {
                parser.Rewind(1);
                break;
            }

            parser.ConsumeWhitespace();

            if (!group.HasError())
            {
                KeyValuePair<ValueToken, NamedOwner> result = ParseToken(value);
                if (result.Key == null)
                {
                    errorHandler.Add(result.Value);
                    group.SetError(true);
                }
                else
                {
                    group.Add(result.Key);
                }
            }
        }

        return group;
    }

    private static KeyValuePair<LengthBox, NamedOwner> BuildShadow(TokenGroup group)
    {
        // Callers must pass a group without errors; TryParseShadow checks this before calling.
        if (group.HasError())
        {
            throw new ArgumentException(StringResolver.Resolve(-1069026055), StringResolver.Resolve(-1069026212));
        }

        // 0 means no length seen yet, 1 means inside a run of lengths, and 2 means a color or
        // inset has closed that run; lengths must form one unbroken run.
        byte lengthState = 0;

        // Number of lengths stored so far, at most four, filling top, right, buttom and left in
        // that order.
        byte idx = 0;

        // Set by the inset token, not by a length; a second inset is an error.
        bool isWidthSet = false;

        bool isColorSet = false;

        // Unset slots stay unitless zero, so two lengths give a box whose last two values are
        // zero.
        Length topLength = Length.UnitlessZero, rightLength = Length.UnitlessZero, buttomLength = Length.UnitlessZero, leftLength = Length.UnitlessZero;

        PackedColor colorLength = PackedColor.NamedColors.Empty;

        for (int position = 0; position < group.GetTokens().Count; position++)
        {
            var val = group.GetTokens()[position];

            if (val.GetKind() == TokenKind.Color)
            {
                if (isColorSet)
                {
                    return new KeyValuePair<LengthBox, NamedOwner>(default(LengthBox), new NamedOwner(val.GetSpan(), string.Format(Strings.Css_BorderShorthandAlreadyColorSet, colorLength, val.GetColor(), position)));
                }

                isColorSet = true;

                colorLength = val.GetColor();

                if (lengthState == 1)
                {
                    lengthState = 2;
                }
            }
            else if (val.GetKind() == TokenKind.Inset)
            {
                if (isWidthSet)
                {
                    return new KeyValuePair<LengthBox, NamedOwner>(default(LengthBox), new NamedOwner(val.GetSpan(), string.Format(Strings.Css_LengthAlreadySet, position)));
                }

                isWidthSet = true;

                if (lengthState == 1)
                {
                    lengthState = 2;
                }
            }
            else if (val.GetKind() == TokenKind.Length)
            {
                if (idx == 4)
                {
                    return new KeyValuePair<LengthBox, NamedOwner>(default(LengthBox), new NamedOwner(val.GetSpan(), string.Format(Strings.Css_UnknownValue, val.GetLength(), position)));
                }

                // Example: "1px 2px red 3px" reaches here with lengthState 2 and fails, while "red
                // 1px 2px" passes because the color came before any length.
                if (lengthState == 2)
                {
                    return new KeyValuePair<LengthBox, NamedOwner>(default(LengthBox), new NamedOwner(val.GetSpan(), string.Format(Strings.Css_BorderShorthandAlreadyWidthSet, val.GetLength(), position)));
                }

                if (idx == 0)
                {
                    topLength = val.GetLength();
                }
                else if (idx == 1)
                {
                    rightLength = val.GetLength();
                }
                else if (idx == 2)
                {
                    buttomLength = val.GetLength();
                }
                else if (idx == 3)
                {
                    leftLength = val.GetLength();
                }
                else
                {
                    throw new InvalidOperationException(string.Concat("Index ", idx, " out of bound"));
                }

                idx += 1;

                lengthState = 1;
            }
        }

        // At least two lengths are required; none gives one message, and a single length gives
        // another that quotes it.
        if (idx == 0)
        {
            return new KeyValuePair<LengthBox, NamedOwner>(default(LengthBox), new NamedOwner(group.GetSpan(), Strings.Css_BorderShorthandSetAtLeastTopLength));
        }
        else if (idx == 1)
        {
            return new KeyValuePair<LengthBox, NamedOwner>(default(LengthBox), new NamedOwner(group.GetSpan(), string.Format(Strings.Css_BorderShorthandOtherAsTopLength, topLength.SerializeDefault())));
        }

        // Example: "inset 1px 2px red" yields isWidthSet true, top 1px, right 2px, buttom and left
        // zero, and color red.
        return new KeyValuePair<LengthBox, NamedOwner>(LengthBox.Create(isWidthSet, topLength, rightLength, buttomLength, leftLength, colorLength), null);
    }

    private sealed partial class TokenGroup
    {
        /// <summary>
        /// Once set it stays set; ReadTokenGroup and TryParseShadow use it to skip further work on
        /// the group.
        /// </summary>
        private bool hasError;

        /// <summary>
        /// Tokens in source order, as BuildShadow walks them.
        /// </summary>
        private readonly List<ValueToken> tokens = new List<ValueToken>();

        public TokenGroup()
        {
        }
    }

    private sealed partial class ValueToken
    {
        private readonly TextSpan token;

        /// <summary>
        /// Selects which of colorLength and topLength holds the value; the other stays at its
        /// default.
        /// </summary>
        private readonly TokenKind type;

        private readonly PackedColor colorLength;

        private readonly Length topLength;

        // Inset.
        public ValueToken(TextSpan t)
        {
            token = t;
            this.type = TokenKind.Inset;
        }

        // Color
        public ValueToken(PackedColor c, TextSpan t)
        {
            token = t;
            this.colorLength = c;
            this.type = TokenKind.Color;
        }

        // Length
        public ValueToken(Length l, TextSpan t)
        {
            token = t;
            this.topLength = l;
            this.type = TokenKind.Length;
        }

        public override string ToString()
        {
            if (type == TokenKind.Color)
            {
                return colorLength.SerializeDefault();
            }

            if (this.type == TokenKind.Length)
            {
                return topLength.SerializeDefault();
            }

            return Keywords.Inset;
        }
    }

    private enum TokenKind
    {
        Inset,
        Color,
        Length
    }
}

/*
 * Parses a comma-separated list of position entries from a component reader into a
 * BackgroundPosition, adding messages to errors instead of throwing on bad input.
 * ParseBorderShorthand handles the first token specially, then loops, calling ParseComponent once
 * per entry and consuming the comma between entries. ParseComponent gathers up to four values in a
 * ValueSlots and builds one entry from them, and ParseWidthOrKeyword turns each token into a
 * WidthOrKeyword. The methods share the reader's position: a comma or semicolon that ends an entry
 * is pushed back with Rewind(1), so the loop consumes the comma and a semicolon stays in the
 * reader for whoever called ParseBorderShorthand. Failed entries are left out while parsing
 * carries on, so one bad entry does not drop the others.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// background-position CSS property parser combinator
/// Supported values:
/// &lt;bg-position&gt; = [ left | center | right | top | bottom | &lt;length&gt; | &lt;percentage&gt; ]|
/// [ left | center | right | &lt;length&gt; | &lt;percentage&gt; ] [ top | center | bottom | &lt;length&gt; | &lt;percentage&gt; ]|
/// [ center | [ left | right ] [ &lt;length&gt; | &lt;percentage&gt; ]? ] &amp;&amp; [ center | [ top | bottom ] [ &lt;length&gt; | &lt;percentage&gt; ]? ]
/// https://www.w3.org/TR/css-backgrounds-3/#typedef-bg-position
/// https://www.w3.org/TR/css-backgrounds-4/#propdef-background
/// </summary>
internal static partial class BorderShorthandParser
{
    /// <summary>
    /// Returns null when no entry parsed, otherwise a list of every entry that did. Example for
    /// "center top, 10px left;": center is not solid, double or groove, so it is rewound.
    /// ParseComponent reads center and top and stops at the comma, which the loop consumes. The
    /// second call reads 10px and left and stops at the semicolon, which the loop rewinds,
    /// returning two entries.
    /// </summary>
    internal static BackgroundPosition ParseBorderShorthand(ComponentValueReader reader, ValueItemList errors)
    {
        // <bg-position> = [ [ left | center | right | top | bottom | <length-percentage> ] |
        //                   [ left | center | right | <length-percentage> ] [ top | center |
        //                     bottom | <length-percentage> ] |
        //                   [ center | [ left | right ] <length-percentage>? ] &&
        //                   [ center | [ top | bottom ] <length-percentage>? ] ]

        // Skip whitespaces
        reader.ConsumeWhitespace();

        // See if our first entry produces any output
        ComponentValue narkedFirstEntity = reader.Consume();
        // A null first read means the reader has nothing left, so the error is tied to the
        // previous token's text because there is no current one.
        if (narkedFirstEntity == null)
        {
            // Nothing to parse
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), Strings.DebugDataEmpty));
            return null;
        }

        // Only Data nodes carry a token, so any other kind ends parsing at once.
        if (narkedFirstEntity.GetKind() != NarkKind.Data)
        {
            errors.Add(new NamedOwner(narkedFirstEntity.GetRawValue(), String.Format(Strings.InternalErrExpectedNarkData, narkedFirstEntity.ToString(), narkedFirstEntity.GetKind())));
            return null;
        }


        // If first value is a semicolon, there is nothing to parse
        if (narkedFirstEntity.GetToken().GetKind() == CssTokenKind.SemicolonToken)
        {
            // A semicolon at the start means the value is empty. It is rewound so the code after
            // this call still finds the end of the declaration.
            errors.Add(new NamedOwner(narkedFirstEntity.GetRawValue(), Strings.BgPositionEmptyWarn));
            reader.Rewind(1);
            return null;
        }

        // single ident
        string keyword;
        ComponentValue processedKeyword;
        // Identifiers are checked first, case-insensitively, for solid, double or groove. That
        // form must stand alone and goes to BackgroundPosition.Parse instead of the entry loop.
        if (narkedFirstEntity.GetToken().GetKind() == CssTokenKind.IdentifierToken)
        {
            keyword = ((IdentifierValue)narkedFirstEntity.GetToken()).GetName();
            if (keyword.Equals(CssConstants.Solid, StringComparison.OrdinalIgnoreCase) ||
                keyword.Equals(CssConstants.Double, StringComparison.OrdinalIgnoreCase) ||
                keyword.Equals(CssConstants.Groove, StringComparison.OrdinalIgnoreCase))
            {
                // First token is last
                reader.ConsumeWhitespace();
                // After the keyword, only the end of input or a semicolon is accepted. Running out
                // of input records an error but still returns the keyword. A semicolon is rewound
                // and the keyword returned. Anything else, such as "solid red", records an error
                // and returns null.
                processedKeyword = reader.Consume();

                if (processedKeyword == null)
                {
                    errors.Add(new NamedOwner(reader.Previous().GetRawValue(), String.Format(Strings.BgPositionErrMustHaveYAxis, keyword)));
                    return BackgroundPosition.Parse(keyword);
                }

                if (processedKeyword.GetKind() == NarkKind.Data
                    && processedKeyword.GetToken().GetKind() == CssTokenKind.SemicolonToken)
                {
                    reader.Rewind(1);
                    return BackgroundPosition.Parse(keyword);
                }

                errors.Add(new NamedOwner(processedKeyword.GetRawValue(), String.Format(Strings.BgPositionErrExpectedSemicolonGotOther, keyword, processedKeyword.ToString(), processedKeyword.GetKind().ToString())));
                return null;
            }
            else
            {
                // Other identifiers are put back so that ParseComponent reads them as the first
                // value of the first entry.
                reader.Rewind(1);
            }
        }
        else if (narkedFirstEntity.GetToken().GetKind() == CssTokenKind.CommaToken)
        {
            // A leading comma is reported but not rewound, so parsing resumes after it as if it
            // were absent.
            errors.Add(new NamedOwner(narkedFirstEntity.GetRawValue(), String.Format(Strings.BgPositionEmptyCommaErr)));
            reader.ConsumeWhitespace();
        }
        else
        {
            // Any other token type is left in place for ParseComponent to read or reject.
            reader.Rewind(1);
        }

        var parsedResult = new List<BackgroundPosition2>();

        while (!reader.IsAtEnd())
        {
            // Parse entries until we find ';' or ','
            var entryResult = ParseComponent(reader, errors);
            // A failed entry is skipped rather than fatal. Its errors are already recorded, and
            // the loop still goes on to the separator check.
            if (entryResult.HasValue)
            {
                parsedResult.Add(entryResult.Value);
            }

            // We should access to the first token
            reader.ConsumeWhitespace();
            processedKeyword = reader.Consume();
            // End of input, either a null read or an EOF token, closes the list normally.
            if (processedKeyword == null
                || processedKeyword.GetKind() == NarkKind.Data
                && processedKeyword.GetToken().GetKind() == CssTokenKind.EofToken)
            {
                break;
            }

            // A semicolon also closes the list, but it is rewound so it stays for the caller.
            if (processedKeyword.GetKind() == NarkKind.Data
                && processedKeyword.GetToken().GetKind() == CssTokenKind.SemicolonToken)
            {
                reader.Rewind(1);
                break;
            }

            // A comma falls through to the next pass and starts the next entry. Any other token
            // means the entry had extra content, so ReadUntilAny skips ahead to a comma or
            // semicolon, and the kind it returns decides how recovery goes.
            if (processedKeyword.GetKind() != NarkKind.Data
                || processedKeyword.GetToken().GetKind() != CssTokenKind.CommaToken)
            {
                // We were expecting to see separator!
                // Let's fast-forward till next semicolon or comma to be able continue parsing!

                var failureState = reader.ReadUntilAny(true, new[] { CssTokenKind.CommaToken, CssTokenKind.SemicolonToken });
                // EOF here means no separator was found before the end, so the list stops with
                // what has been parsed. parsedResult.Count in the message says how many entries
                // came before the bad one.
                if (failureState == CssTokenKind.EofToken)
                {
                    // We expected to see semicolon, so this is the last entity here
                    var missingToken = String.Format(Strings.ExpectedTokenXFailedToPaersYErrZActualWMissingSemicolonWithEntry, processedKeyword.ToString(), processedKeyword.GetKind().ToString(), parsedResult.Count);

                    errors.Add(new NamedOwner(processedKeyword.GetRawValue(), missingToken));
                    break;
                }

                // On a comma, parsing resumes with the next entry. On a semicolon, the reader
                // steps back one token, as in the other semicolon exits, and the list closes.
                if (failureState == CssTokenKind.CommaToken)
                {
                    var nextId = String.Format(Strings.ExpectedTokenXFailedToPaersYErrZActualWUnknownIdWithEntry, processedKeyword.ToString(), processedKeyword.GetKind().ToString(), parsedResult.Count);
                    errors.Add(new NamedOwner(processedKeyword.GetRawValue(), nextId));
                }
                else if (failureState == CssTokenKind.SemicolonToken)
                {
                    var nextId = String.Format(Strings.ExpectedTokenXFailedToPaersYErrZActualWUnknownIdWithSemicolonWithEntry, processedKeyword.ToString(), processedKeyword.GetKind().ToString(), parsedResult.Count);
                    errors.Add(new NamedOwner(processedKeyword.GetRawValue(), nextId));
                    reader.Rewind(1);
                    break;
                }
                else
                {
                    // Only EOF, comma and semicolon are handled as results; any other kind throws
                    // instead of being silently ignored.
                    throw new InvalidOperationException(String.Format(Strings.InternalErrUnreachable, failureState.ToString()));
                }
            }
        }

        // This also covers input where every entry failed: each failure was recorded, and this
        // adds one more error marking the value as empty.
        if (parsedResult.Count == 0)
        {
            // Did not parse single entry
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), Strings.DebugDataEmpty));
            return null;
        }

        return BackgroundPosition.FromList(parsedResult);
    }


    /// <summary>
    /// Reads one entry of one to four values and stops before a comma or semicolon, leaving it in
    /// the reader. Returns null when the entry is empty, starts with a separator, holds a token
    /// ParseWidthOrKeyword rejects, or has a fifth value. It also returns null when
    /// ValueSlots.TryBuild rejects the collected values; TryBuild's message is then reported over
    /// the text span of the whole entry.
    /// </summary>
    internal static BackgroundPosition2? ParseComponent(ComponentValueReader reader, ValueItemList errors)
    {
        // https://www.w3.org/TR/css-backgrounds-4/#background-position

        reader.ConsumeWhitespace();

        ComponentValue narkedIdent = reader.Consume();
        if (narkedIdent == null)
        {
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), Strings.BgPositionDebugIdentLt));
            return null;
        }

        if (narkedIdent.GetKind() != NarkKind.Data)
        {
            errors.Add(new NamedOwner(narkedIdent.GetRawValue(), String.Format(Strings.InternalErrExpectedNarkData, narkedIdent.ToString(), narkedIdent.GetKind().ToString())));
            return null;
        }

        ComponentValue separator;
        BackgroundPosition2 entry;
        string err;
        CssTokenKind kind = narkedIdent.GetToken().GetKind();

        // Reject separator tokens at the start of the entry
        if (kind == CssTokenKind.EofToken)
        {
            // An EOF token is not rewound. A comma or semicolon below is pushed back so the
            // caller's separator check still sees it.
            errors.Add(new NamedOwner(kind, Strings.BgPositionErrShouldNotEmpty));
            return null;
        }

        if (kind == CssTokenKind.CommaToken)
        {
            errors.Add(new NamedOwner(kind, Strings.BgPositionErrShouldNotComma));
            reader.Rewind(1);
            return null;
        }

        if (kind == CssTokenKind.SemicolonToken)
        {
            errors.Add(new NamedOwner(kind, Strings.BgPositionErrShouldNotSemicolon));
            reader.Rewind(1);
            return null;
        }

        // The first token was only inspected here; rewinding lets the loop read it again as the
        // first value.
        reader.Rewind(1);

        // Keep count of the processed items, so no more than four are accepted
        var ent = new ValueSlots();

        // The bound of four matches the four slots in ValueSlots. The loop also ends when the
        // reader runs out.
        while (!reader.IsAtEnd() && ent.Count() < 4)
        {
            // We should access the first token
            separator = reader.Consume();


            // At the end of input, the values gathered so far are built. The error span runs from
            // the start of the entry's first token to the end of the last token read.
            if (separator == null
                || separator.GetKind() == NarkKind.Data
                && separator.GetToken().GetKind() == CssTokenKind.EofToken)
            {
                // We ended with the EOF, let's flush the tokens to the caller

                if (!ent.TryBuild(out entry, out err))
                {
                    errors.Add(new NamedOwner(TextSpan.FromBounds(narkedIdent.GetRawValue().Source(), narkedIdent.GetRawValue().Start(), reader.Previous().GetRawValue().End()), err));
                    return null;
                }

                return entry;
            }

            // A non-Data node aborts the entry; ent.Count() in the message tells how many values
            // had already been accepted.
            if (separator.GetKind() != NarkKind.Data)
            {
                errors.Add(new NamedOwner(separator.GetRawValue(), String.Format(Strings.InternalErrExpectedNarkDataGotOtherKind, separator.ToString(), separator.GetKind().ToString(), ent.Count())));
                return null;
            }


            // A separator ends the entry. It is rewound before building, so the reader is left on
            // it whether or not TryBuild succeeds. The error span stops one position before the
            // separator.
            if (separator.GetToken().GetKind() == CssTokenKind.CommaToken
                || separator.GetToken().GetKind() == CssTokenKind.SemicolonToken)
            {
                reader.Rewind(1);

                if (!ent.TryBuild(out entry, out err))
                {
                    errors.Add(new NamedOwner(TextSpan.FromBounds(narkedIdent.GetRawValue().Source(), narkedIdent.GetRawValue().Start(), separator.GetRawValue().Start() - 1), err));
                    return null;
                }

                return entry;
            }

            // A token that cannot be a value aborts the entry. ParseWidthOrKeyword has already
            // added the error, so nothing more is added here.
            var eatenEntity = ParseWidthOrKeyword(separator.GetToken(), errors);
            if (!eatenEntity.HasValue)
            {
                return null;
            }

            ent.Add(eatenEntity.Value);

            // Whitespace between values is skipped so that the next Consume lands on a value or a
            // separator.
            reader.ConsumeWhitespace();
        }

        // The loop ends here either because the reader ran out or because four values are stored;
        // each case is handled separately.
        if (reader.IsAtEnd())
        {
            // We ended with the EOF, let's flush the tokens to the caller
            if (!ent.TryBuild(out entry, out err))
            {
                errors.Add(new NamedOwner(TextSpan.FromBounds(narkedIdent.GetRawValue().Source(), narkedIdent.GetRawValue().Start(), reader.Previous().GetRawValue().Start() - 1), err));
                return null;
            }

            return entry;
        }
        else if (ent.Count() == 4)
        {
            // Is the next item one of the wanted tokens?
            reader.ConsumeWhitespace();

            // We should access the first token
            ComponentValue nextItem = reader.Consume();

            // With four values stored, the next token must end the entry. End of input, a comma or
            // a semicolon builds it. A fifth value, as in "left 10px top 5px center", is reported
            // as an unexpected token and the entry is dropped.
            if (nextItem == null)
            {
                // We ended with the EOF, let's flush the tokens to the caller

                if (!ent.TryBuild(out entry, out err))
                {
                    errors.Add(new NamedOwner(TextSpan.FromBounds(narkedIdent.GetRawValue().Source(), narkedIdent.GetRawValue().Start(), reader.Previous().GetRawValue().Start() - 1), err));
                    return null;
                }

                return entry;
            }
            else
            {
                if (nextItem.GetKind() == NarkKind.Data
                    && (nextItem.GetToken().GetKind() == CssTokenKind.CommaToken ||
                        nextItem.GetToken().GetKind() == CssTokenKind.SemicolonToken))
                {
                    reader.Rewind(1);

                    if (!ent.TryBuild(out entry, out err))
                    {
                        errors.Add(new NamedOwner(TextSpan.FromBounds(narkedIdent.GetRawValue().Source(), narkedIdent.GetRawValue().Start(), nextItem.GetRawValue().Start() - 1), err));
                        return null;
                    }

                    return entry;
                }
            }

            errors.Add(new NamedOwner(nextItem.GetRawValue(), String.Format(Strings.BgPositionErrUnexpectedToken, nextItem.GetKind().ToString(), nextItem.ToString())));
            return null;
        }

        // Both loop exits are handled above, so this throw marks a state that the loop conditions
        // should rule out.
        throw new InvalidOperationException(Strings.InternalErrUnreachable);
    }


    /// <summary>
    /// Converts one token into a value. Five position keywords map to fixed WidthOrKeyword members,
    /// and dimension, percentage and number tokens become a length. Each rejection adds its own
    /// error and returns null, which ParseComponent treats as the end of the entry.
    /// </summary>
    private static WidthOrKeyword? ParseWidthOrKeyword(Token token, ValueItemList errors)
    {
        if (token.GetKind() == CssTokenKind.IdentifierToken)
        {
            string keyword = ((IdentifierValue)token).GetName();
            // Keywords compare case-insensitively: center maps to Thin, top to Medium, right to
            // Thick, bottom to Initial and left to Inherit. WidthOrKeyword.ToString reverses this
            // mapping, so changing one side means changing the other.
            if (CssConstants.CenterPosition.Equals(keyword, StringComparison.OrdinalIgnoreCase))
            {
                return WidthOrKeyword.Thin;
            }

            if (CssConstants.TopPosition.Equals(keyword, StringComparison.OrdinalIgnoreCase))
            {
                return WidthOrKeyword.Medium;
            }

            if (CssConstants.RightPosition.Equals(keyword, StringComparison.OrdinalIgnoreCase))
            {
                return WidthOrKeyword.Thick;
            }

            if (CssConstants.BottomPosition.Equals(keyword, StringComparison.OrdinalIgnoreCase))
            {
                return WidthOrKeyword.Initial;
            }

            if (CssConstants.LeftPosition.Equals(keyword, StringComparison.OrdinalIgnoreCase))
            {
                return WidthOrKeyword.Inherit;
            }

            errors.Add(new NamedOwner(token.GetKind(), String.Format(Strings.BgPositionErrInvalidKeyword, keyword)));
            return null;
        }
        else if (token.GetKind() == CssTokenKind.DimensionToken || token.GetKind() == CssTokenKind.PercentageToken ||
                 token.GetKind() == CssTokenKind.NumberToken)
        {
            // The tokenizer may represent the same value in different ways, so parse the length again.
            CssValue dimension = (CssValue)token;
            // Parsing goes through the token's string form, so whatever ToString yields for these
            // three token kinds must be text that Length.TryParse accepts.
            if (!Length.TryParse(dimension.ToString(), out Length length))
            {
                errors.Add(new NamedOwner(token.GetKind(), String.Format(Strings.BgPositionErrTokenItemInvalidUnableToLenStructize, token.GetKind(), dimension.ToString())));
                return null;
            }

            // Number tokens reach this point too, so this check is what separates an accepted bare
            // number from a rejected one. The message shows the length in its default
            // serialization.
            if (length.IsUnitlessNonZero)
            {
                errors.Add(new NamedOwner(token.GetKind(), String.Format(Strings.BgPositionErrTokenRecogOpaqueNum, length.SerializeDefault())));
                return null;
            }

            return WidthOrKeyword.FromLength(length);
        }

        // Any token type other than identifier, dimension, percentage or number is reported by its
        // kind and rejected.
        errors.Add(new NamedOwner(token.GetKind(), String.Format(Strings.BgPositionErrTokenItemInvalid, token.GetKind().ToString())));
        return null;
    }


    internal partial struct WidthOrKeyword
    {
        /// <summary>
        /// Keywords are coded 1 to 5 in m_keywordToken. Code 0 marks the length form made by the
        /// length constructor, and a default-initialized struct also has code 0.
        /// </summary>
        public static readonly WidthOrKeyword Thin = new WidthOrKeyword(1);
        public static readonly WidthOrKeyword Medium = new WidthOrKeyword(2);
        public static readonly WidthOrKeyword Thick = new WidthOrKeyword(3);
        public static readonly WidthOrKeyword Initial = new WidthOrKeyword(4);
        public static readonly WidthOrKeyword Inherit = new WidthOrKeyword(5);

        /// <summary>
        /// The keyword form stores Length.UnitlessZero as a placeholder; ToString reads the length
        /// only after all five keyword checks fail.
        /// </summary>
        private WidthOrKeyword(byte keyword)
        {
            m_keywordToken = keyword;
            m_lengthToken = Length.UnitlessZero;
        }


        private WidthOrKeyword(Length length)
        {
            m_keywordToken = 0;
            m_lengthToken = length;
        }


        private readonly byte m_keywordToken;
        private readonly Length m_lengthToken;


        /// <summary>
        /// Checks the five keywords first and the length last, and throws with the raw code when
        /// nothing matches.
        /// </summary>
        public override string ToString()
        {
            if (IsThin())
            {
                return CssConstants.CenterPosition;
            }

            if (IsMedium())
            {
                return CssConstants.TopPosition;
            }

            if (IsThick())
            {
                return CssConstants.RightPosition;
            }

            if (IsInitial())
            {
                return CssConstants.BottomPosition;
            }

            if (IsInherit())
            {
                return CssConstants.LeftPosition;
            }

            if (this.IsLength())
            {
                return m_lengthToken.SerializeDefault();
            }

            throw new InvalidOperationException(String.Format(Strings.InternalErrUnexpectedInnerState, m_keywordToken));
        }
    }

    private sealed partial class ValueSlots
    {
        /// <summary>
        /// Holds up to four parsed values plus how many are filled, matching the limit of four in
        /// ParseComponent.
        /// </summary>
        private int m_count;
        private WidthOrKeyword m_slot1;
        private WidthOrKeyword m_slot2;
        private WidthOrKeyword m_slot3;
        private WidthOrKeyword m_slot4;
    }
}

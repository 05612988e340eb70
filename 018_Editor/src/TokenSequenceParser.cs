/*
 * Turns a list of CSS component values of the form an+b into a ReleaseLevel built from a
 * multiplier and an offset. A three-state machine walks the non-whitespace tokens. Beginning reads
 * the part that fixes the multiplier: an identifier, a dimension, a bare number, or '+' followed
 * by an identifier. AfterN expects the offset as a signed number or as a sign delimiter, and
 * AfterSign expects an unsigned number that takes the pending sign. Each failure adds a NamedOwner
 * with a span and a formatted message to errors and returns null; success returns
 * ReleaseLevel.Create.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parses a sequence of component values of the form "an+b" into a <see cref="ReleaseLevel" />.
/// </summary>
internal static class TokenSequenceParser
{
    /// <summary>
    /// Parses the given component values.
    /// </summary>
    /// <param name="values">The component values to parse.</param>
    /// <param name="errors">The list that receives parse errors<see cref="ValueItemList"/></param>
    /// <returns>The parsed <see cref="ReleaseLevel"/>, or <c>null</c> if parsing failed.</returns>
    internal static ReleaseLevel? ParseTokens(List<ComponentValue> values, ValueItemList errors)
    {
        // An empty list is reported with a null span, since no reader exists yet to supply one.
        if (CollectionHelpers.IsEmpty(values))
        {
            errors.Add(new NamedOwner(null, StringResolver.GetString(-1069126445)));
            return null;
        }

        // The reader wraps the list and tracks position; every end check, Peek and error span
        // below comes from it.
        ComponentValueReader reader = new ComponentValueReader(values);
        {
            // index counts consumed non-whitespace values and only feeds error messages. The
            // multiplier and offset start at zero, and positive stays null until a sign has been
            // read.
            var index = 0;
            int multiplier = 0;
            int offset = 0;
            bool? positive = null;
            // Input that is only whitespace gets its own error, separate from the empty-list case.
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.GetString(-1069126519)));
                return null;
            }

            // Parsing always starts in Beginning; later states are reached only through the
            // transitions below.
            var state = ParseState.Beginning;
            while (!reader.IsAtEnd())
            {
                // Whitespace is skipped before each value, so whitespace never reaches the state
                // switch and never raises index.
                reader.ConsumeWhitespace();
                var value = reader.Consume();
                // A null value ends the loop and falls through to the final incomplete-input
                // error.
                if (value == null)
                {
                    break;
                }

                index++;
                // Only plain tokens take part; a block or function value stops parsing with an
                // error naming its position, state and kind.
                if (value.GetKind() != ComponentValue.BlockKind.Token)
                {
                    errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.GetString(-1069126477), index, state.ToString(), value.GetKind(), value.ToString())));
                    return null;
                }

                switch (state)
                {
                    case ParseState.Beginning:
                        {
                            // Identifiers are matched by exact ordinal comparison against resolved
                            // keywords, so a difference in case fails.
                            if (value.GetToken().TokenKind() == CssTokenKind.IdentToken)
                            {
                                string keyword = ((IdentifierValue)value.GetToken()).GetName();
                                bool isFinal;
                                // The first two keywords are complete values on their own:
                                // multiplier 2 with offset 0, or multiplier 2 with offset 1.
                                if (string.Equals(StringResolver.GetString(-1069126239), keyword, System.StringComparison.Ordinal))
                                {
                                    multiplier = 2;
                                    offset = 0;
                                    isFinal = true;
                                }
                                else if (string.Equals(StringResolver.GetString(-1069126210), keyword, System.StringComparison.Ordinal))
                                {
                                    multiplier = 2;
                                    offset = 1;
                                    isFinal = true;
                                }
                                else if (string.Equals(StringResolver.GetString(-1069126231), keyword, System.StringComparison.Ordinal))
                                {
                                    // These two keywords set only the multiplier, 1 or -1. The
                                    // offset stays zero, and an offset may still follow.
                                    multiplier = 1;
                                    isFinal = false;
                                }
                                else if (string.Equals(StringResolver.GetString(-1069126220), keyword, System.StringComparison.Ordinal))
                                {
                                    multiplier = -1;
                                    isFinal = false;
                                }
                                else if (string.Equals(StringResolver.GetString(-1069125659), keyword, System.StringComparison.Ordinal))
                                {
                                    // A keyword equal to the prefix string tested in the next
                                    // branch sets multiplier 1 and a negative pending sign. The
                                    // next value must then be an unsigned number, which becomes
                                    // the negative offset.
                                    multiplier = 1;
                                    positive = false;
                                    state = ParseState.AfterSign;
                                    // break leaves only the switch; the while loop then reads the
                                    // next value in the new state.
                                    break;
                                }
                                else if (keyword.StartsWith(StringResolver.GetString(-1069125659), System.StringComparison.Ordinal))
                                {
                                    // The keyword starts with that prefix, so its first two
                                    // characters are dropped and the rest must be plain digits.
                                    // NumberStyles.None rejects signs, spaces and separators, and
                                    // an empty rest fails TryParse.
                                    var digits = keyword.Substring(2);
                                    if (!int.TryParse(digits, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var parsed))
                                    {
                                        errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069125636), index, state.ToString(), keyword, digits)));
                                        return null;
                                    }

                                    reader.ConsumeWhitespace();
                                    if (!reader.IsAtEnd())
                                    {
                                        // Anything after the keyword is an error; Peek shows the
                                        // offending value without consuming it.
                                        errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069125860), keyword, index, state.ToString(), reader.Peek().ToString())));
                                        return null;
                                    }

                                    multiplier = 1;
                                    // The digits become a negative offset with multiplier 1, so
                                    // digits 3 give ReleaseLevel.Create(1, -3).
                                    offset = -parsed;

                                    return ReleaseLevel.Create(multiplier, offset);
                                }
                                else
                                {
                                    // Any other identifier is rejected.
                                    errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069126049), index, state.ToString(), keyword)));
                                    return null;
                                }

                                // Every branch that reaches this point has set isFinal. Final
                                // keywords must end the input. The others either return with
                                // offset 0 at end of input or switch to AfterN to read an offset.
                                reader.ConsumeWhitespace();
                                if (isFinal)
                                {
                                    if (!reader.IsAtEnd())
                                    {
                                        errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069125860), keyword, index, state.ToString(), reader.Peek().ToString())));
                                        return null;
                                    }

                                    return ReleaseLevel.Create(multiplier, offset);
                                }

                                if (reader.IsAtEnd())
                                {
                                    return ReleaseLevel.Create(multiplier, offset);
                                }
                                else
                                {
                                    state = ParseState.AfterN;
                                    break;
                                }
                            }
                            else if (value.GetToken().TokenKind() == CssTokenKind.DimensionToken)
                            {
                                var dimension = (DimensionToken)value.GetToken();

                                var number = dimension.GetValueSource();
                                // A numeric value of kind Number is rejected, so only the other
                                // numeric kind goes on to AsInt.
                                if (number.GetKind() == NumericValue.NumericKind.Number)
                                {
                                    errors.Add(new NamedOwner(dimension.Span(), string.Format(StringResolver.GetString(-1069126097), dimension.GetValueSource().ToString(), dimension.ToString(), index, state)));
                                    return null;
                                }

                                // The dimension's number becomes the multiplier. Its unit decides
                                // what follows, with the same three cases as identifiers: the
                                // multiplier-1 keyword, the bare prefix, or the prefix followed by
                                // digits.
                                multiplier = number.AsInt();

                                if (dimension.GetUnit().Equals(StringResolver.GetString(-1069126231), System.StringComparison.Ordinal))
                                {
                                    reader.ConsumeWhitespace();
                                    if (reader.IsAtEnd())
                                    {
                                        // That unit alone yields offset 0; for example 3 with that
                                        // unit gives ReleaseLevel.Create(3, 0). If more follows,
                                        // the offset is read in AfterN.
                                        return ReleaseLevel.Create(multiplier, 0);
                                    }
                                    else
                                    {
                                        state = ParseState.AfterN;
                                        break;
                                    }
                                }
                                else if (dimension.GetUnit().Equals(StringResolver.GetString(-1069125659), System.StringComparison.Ordinal))
                                {
                                    // The bare prefix unit keeps the dimension's multiplier and
                                    // waits in AfterSign for an unsigned offset, which will be
                                    // negated.
                                    positive = false;
                                    state = ParseState.AfterSign;
                                    break;
                                }
                                else if (dimension.GetUnit().StartsWith(StringResolver.GetString(-1069125659), System.StringComparison.Ordinal))
                                {
                                    // The digits after the two prefix characters give a negative
                                    // offset, and the dimension's number stays the multiplier;
                                    // nothing may follow.
                                    var digits = dimension.GetUnit().Substring(2);
                                    if (!int.TryParse(digits, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out var parsed))
                                    {
                                        errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069129282), index, state.ToString(), dimension.ToString(), digits)));
                                        return null;
                                    }

                                    offset = -parsed;
                                    reader.ConsumeWhitespace();
                                    if (reader.IsAtEnd())
                                    {
                                        return ReleaseLevel.Create(multiplier, offset);
                                    }
                                    else
                                    {
                                        errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069129489), dimension.ToString(), index, state.ToString(), reader.Peek().ToString())));
                                        return null;
                                    }
                                }
                                else
                                {
                                    // Any other unit is rejected.
                                    errors.Add(new NamedOwner(dimension.Span(), string.Format(StringResolver.GetString(-1069129682), dimension.GetUnit(), dimension.ToString(), index, state)));
                                    return null;
                                }
                            }
                            else if (value.GetToken().TokenKind() == CssTokenKind.NumberToken)
                            {
                                var numeric = (NumericToken)value.GetToken();

                                var number = numeric.GetValueSource();
                                if (number.GetKind() == NumericValue.NumericKind.Number)
                                {
                                    errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.GetString(-1069128881), number.ToString(), index, state)));
                                    return null;
                                }

                                // A bare number means no multiplier: the offset is the number
                                // itself, so 5 gives ReleaseLevel.Create(0, 5), and it must be the
                                // last value.
                                multiplier = 0;
                                offset = number.AsInt();

                                reader.ConsumeWhitespace();
                                if (!reader.IsAtEnd())
                                {
                                    errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069129017), number.ToString(), index, state.ToString(), reader.Peek().ToString())));
                                    return null;
                                }

                                return ReleaseLevel.Create(multiplier, offset);
                            }
                            else if (value.GetToken().TokenKind() == CssTokenKind.DelimToken)
                            {
                                var delimiter = (DelimiterToken)value.GetToken();
                                // Only '+' is accepted as a leading delimiter, and only when
                                // something follows it.
                                if (delimiter.GetChar() != '+')
                                {
                                    errors.Add(new NamedOwner(delimiter.Span(), string.Format(StringResolver.GetString(-1069129215), index, state, delimiter.GetChar())));
                                    return null;
                                }
                                else if (reader.IsAtEnd())
                                {
                                    errors.Add(new NamedOwner(delimiter.Span(), string.Format(StringResolver.GetString(-1069128307), index, state)));
                                    return null;
                                }

                                // No whitespace is skipped before this read, so a whitespace value
                                // right after '+' fails one of the checks below.
                                var next = reader.Consume();

                                if (next.GetKind() != ComponentValue.BlockKind.Token)
                                {
                                    errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069128393), index, state, next.GetKind(), next.ToString())));
                                    return null;
                                }

                                if (next.GetToken().TokenKind() != CssTokenKind.IdentToken)
                                {
                                    errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069128607), index, state, next.GetToken().TokenKind(), next.GetToken().ToString())));
                                    return null;
                                }

                                // The identifier after '+' must equal the keyword that sets
                                // multiplier 1 in the identifier branch; any other name is an
                                // error.
                                if (((IdentifierValue)next.GetToken()).GetName() != StringResolver.GetString(-1069126231))
                                {
                                    errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069127767), index, state, ((IdentifierValue)next.GetToken()).GetName())));
                                    return null;
                                }

                                // The offset keeps its initial zero, so '+' and that keyword at
                                // end of input give ReleaseLevel.Create(1, 0).
                                multiplier = 1;
                                reader.ConsumeWhitespace();
                                if (reader.IsAtEnd())
                                {
                                    return ReleaseLevel.Create(multiplier, offset);
                                }
                                else
                                {
                                    state = ParseState.AfterN;
                                    break;
                                }
                            }
                            else
                            {
                                errors.Add(new NamedOwner(value.GetToken().Span(), string.Format(StringResolver.GetString(-1069127878), index, state, value.GetToken().TokenKind(), value.GetToken().ToString())));
                                return null;
                            }
                        }

                    case ParseState.AfterN:
                        {
                            // In AfterN a number supplies the offset directly, but only if it
                            // carries an explicit sign; a number whose sign is absent or none is
                            // rejected.
                            if (value.GetToken().TokenKind() == CssTokenKind.NumberToken)
                            {
                                var numeric = (NumericToken)value.GetToken();

                                var number = numeric.GetValueSource();
                                if (number.GetKind() == NumericValue.NumericKind.Number)
                                {
                                    errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.GetString(-1069128881), number.ToString(), index, state)));
                                    return null;
                                }

                                if (number.GetSign() == NumericValue.SignKind.Absent || number.GetSign() == NumericValue.SignKind.None)
                                {
                                    errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.GetString(-1069128016), number.ToString(), index, state)));
                                    return null;
                                }

                                // The signed value is used as is: a multiplier of 2 followed by -1
                                // gives ReleaseLevel.Create(2, -1). Nothing may follow.
                                offset = number.AsInt();

                                reader.ConsumeWhitespace();
                                if (!reader.IsAtEnd())
                                {
                                    errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069129017), number.ToString(), index, state.ToString(), reader.Peek().ToString())));
                                    return null;
                                }

                                return ReleaseLevel.Create(multiplier, offset);
                            }
                            else if (value.GetToken().TokenKind() == CssTokenKind.DelimToken)
                            {
                                // A separate '+' or '-' delimiter records the sign in positive and
                                // moves to AfterSign; any other delimiter is an error.
                                var symbol = ((DelimiterToken)value.GetToken()).GetChar();
                                switch (symbol)
                                {
                                    case '-':
                                        positive = false;
                                        break;

                                    case '+':
                                        positive = true;
                                        break;

                                    default:
                                        errors.Add(new NamedOwner(value.GetToken().Span(), string.Format(StringResolver.GetString(-1069114898), index, state.ToString(), symbol)));
                                        return null;
                                }

                                state = ParseState.AfterSign;
                                break;
                            }
                            else
                            {
                                // Only numbers and delimiters may follow the multiplier.
                                errors.Add(new NamedOwner(value.GetToken().Span(), string.Format(StringResolver.GetString(-1069127878), index, state, value.GetToken().TokenKind(), value.GetToken().ToString())));
                                return null;
                            }
                        }

                    case ParseState.AfterSign:
                        {
                            // Every transition into AfterSign sets positive first, so a missing
                            // value here throws instead of being reported as an input error.
                            if (!positive.HasValue)
                            {
                                throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069115022), reader.GetSpan().Value()));
                            }

                            if (value.GetToken().TokenKind() == CssTokenKind.NumberToken)
                            {
                                var numeric = (NumericToken)value.GetToken();

                                var number = numeric.GetValueSource();
                                if (number.GetKind() == NumericValue.NumericKind.Number)
                                {
                                    errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.GetString(-1069128881), number.ToString(), index, state)));
                                    return null;
                                }

                                // The number after a sign delimiter must itself be unsigned; a
                                // delimiter followed by +3 carries a second sign and is rejected.
                                if (number.GetSign() == NumericValue.SignKind.Plus || number.GetSign() == NumericValue.SignKind.Minus)
                                {
                                    errors.Add(new NamedOwner(numeric.Span(), string.Format(StringResolver.GetString(-1069115196), number.ToString(), index, state, number.GetSign().ToString(), (positive.Value) ? StringResolver.GetString(-1069115365) : StringResolver.GetString(-1069115377))));
                                    return null;
                                }

                                // The pending sign is applied to the number: multiplier 2, then a
                                // '-' delimiter and 3, give offset -3 and ReleaseLevel.Create(2,
                                // -3).
                                offset = (positive.Value) ? number.AsInt() : -number.AsInt();
                                reader.ConsumeWhitespace();
                                if (!reader.IsAtEnd())
                                {
                                    errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069115376), number.ToString(), (positive.Value) ? StringResolver.GetString(-1069115365) : StringResolver.GetString(-1069115377), index, state.ToString(), reader.Peek().ToString())));
                                    return null;
                                }

                                return ReleaseLevel.Create(multiplier, offset);
                            }
                            else
                            {
                                errors.Add(new NamedOwner(value.GetToken().Span(), string.Format(StringResolver.GetString(-1069127878), index, state, value.GetToken().TokenKind(), value.GetToken().ToString())));
                                return null;
                            }
                        }
                }
            }

            // Reached when the loop ends without returning. This happens when input stops in
            // AfterN or AfterSign before an offset, or when Consume yields null. The error reports
            // the current span, the count and the state.
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069114605), reader.GetSpan().Value(), index, state)));
            return null;
        }
    }

    /// <summary>
    /// Defines the parser state.
    /// </summary>
    private enum ParseState : byte
    {
        /// <summary>
        /// No value has been read yet; the token that sets the multiplier is expected.
        /// </summary>
        Beginning,
        /// <summary>
        /// The multiplier is set; a signed number or a sign delimiter may follow.
        /// </summary>
        AfterN,
        /// <summary>
        /// A sign is pending in positive; only an unsigned number may follow.
        /// </summary>
        AfterSign
    }
}

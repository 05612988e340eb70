/*
 * Parses a transform-like value from CSS component values: either a single keyword identifier
 * standing alone, or a whitespace-separated list of function blocks, each turned into a
 * TransformPart. Most failures add a NamedOwner with a span and a message to errors and return
 * null; only an unexpected component kind throws. ParseValue picks the form from the first
 * non-whitespace component and rewinds so that ParseFunctionList reads the first function again.
 * TryParseFunction dispatches on the function name to TryParseAngle or TryParseNumbers, each of
 * which reads a new reader over that function's arguments. A closing semicolon is left unconsumed
 * for the caller in both forms.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Helpers for parsing a keyword or a list of functions
/// </summary>
internal static class TransformValueParser
{
    /// <summary>
    /// Parses a keyword or a list of functions from <paramref name="reader"/>.
    /// </summary>
    /// <param name="reader">The component values to parse from</param>
    /// <param name="errors">List of parsing errors</param>
    /// <returns>The parsed value, or <c>null</c> on error</returns>
    internal static TransformValue ParseValue(ComponentValueReader reader, ValueItemList errors)
    {
        // Leading whitespace is skipped; if nothing else remains, the error is placed at the
        // reader's span and null is returned.
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069129978)));
            return null;
        }

        ComponentValue current = reader.Consume();
        // A plain token must be an identifier naming one of four keywords; any other token kind is
        // reported with its kind and text.
        if (current.GetKind() == ComponentValue.BlockKind.Token)
        {
            Token token = current.GetToken();
            if (token.Kind() != CssTokenKind.IdentToken)
            {
                errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.Resolve(-1069130041), token.Kind(), token.ToString())));
                return null;
            }

            string identValue = ((IdentifierValue)token).GetName();
            TransformValue result;
            // Keywords are matched case-insensitively against four resolved strings; an identifier
            // that matches none of them is reported by name.
            if (string.Equals(StringResolver.Resolve(-1069024623), identValue, StringComparison.OrdinalIgnoreCase))
            {
                result = TransformValue.None;
            }
            else if (string.Equals(StringResolver.Resolve(-1069031508), identValue, StringComparison.OrdinalIgnoreCase))
            {
                result = TransformValue.Literal;
            }
            else if (string.Equals(StringResolver.Resolve(-1069031580), identValue, StringComparison.OrdinalIgnoreCase))
            {
                result = TransformValue.Function;
            }
            else if (string.Equals(StringResolver.Resolve(-1069031620), identValue, StringComparison.OrdinalIgnoreCase))
            {
                result = TransformValue.Composite;
            }
            else
            {
                errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.Resolve(-1069130160), identValue)));
                return null;
            }

            // Only whitespace may follow the keyword, up to the end of the input or a semicolon.
            reader.ConsumeWhitespace();
            if (reader.IsAtEnd())
            {
                return result;
            }

            if (reader.Peek().GetKind() == ComponentValue.BlockKind.Token
                && reader.Peek().GetToken().Kind() == CssTokenKind.SemicolonToken)
            {
                // Consuming and then rewinding by one leaves the reader on the semicolon, so the
                // caller still sees where the declaration ends.
                reader.Consume();
                reader.Rewind(1);
                return result;
            }

            // Anything else after the keyword is an error at that component's raw value, naming
            // both the keyword and what followed it.
            errors.Add(new NamedOwner(reader.Peek().GetRawValue(), string.Format(StringResolver.Resolve(-1069133361), identValue, reader.Peek().GetKind(), reader.Peek().ToString())));
            return null;
        }

        // A simple block cannot begin this value.
        if (current.GetKind() == ComponentValue.BlockKind.SimpleBlock)
        {
            errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.Resolve(-1069133541), current.ToString())));
            return null;
        }

        if (current.GetKind() == ComponentValue.BlockKind.FunctionBlock)
        {
            // Steps back one component so that ParseFunctionList consumes this function block as
            // its first item.
            reader.Rewind(1);
            return ParseFunctionList(reader, errors);
        }

        // Reached only for a component kind other than token, simple block or function block.
        throw new InvalidOperationException(StringResolver.Resolve(-1069133657));
    }

    /// <summary>
    /// Reads a whitespace separated list of functions
    /// </summary>
    /// <param name="reader">The component values to read from</param>
    /// <param name="errors">List of parsing errors</param>
    /// <returns>The read value, or <c>null</c> on error</returns>
    private static TransformValue ParseFunctionList(ComponentValueReader reader, ValueItemList errors)
    {
        // index is the 1-based position of the function being read and appears in the error
        // messages.
        List<TransformPart> results = new List<TransformPart>();
        int index = 1;
        while (!reader.IsAtEnd())
        {
            ComponentValue current = reader.Consume();
            // A semicolon stops the list; it is consumed here and given back by the rewind after
            // the loop.
            if (current.GetKind() == ComponentValue.BlockKind.Token
                && current.GetToken().Kind() == CssTokenKind.SemicolonToken)
            {
                break;
            }

            if (current.GetKind() != ComponentValue.BlockKind.FunctionBlock)
            {
                errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.Resolve(-1069133700), current.GetKind(), current.ToString(), index)));
                return null;
            }

            // A function that fails to parse adds nothing to results, but the loop still moves on,
            // so the list keeps only the functions that parsed.
            TryParseFunction(current.GetFunctionBlock(), results, errors);

            if (reader.IsAtEnd())
            {
                break;
            }

            // Exactly one component is expected between functions: whitespace continues the loop,
            // a semicolon stops it, and any other token or block is an error. Traced example: for
            // f(…) g(…); the loop reads f, reads whitespace, sets index to 2, reads g, then reads
            // ; as the separator and breaks.
            ComponentValue separator = reader.Consume();
            if (separator.GetKind() == ComponentValue.BlockKind.Token)
            {
                if (separator.GetToken().Kind() != CssTokenKind.WhitespaceToken)
                {
                    if (separator.GetToken().Kind() == CssTokenKind.SemicolonToken)
                    {
                        break;
                    }

                    errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069132916), index, separator.GetToken().Kind(), separator.GetToken().ToString())));
                    return null;
                }
            }
            else
            {
                errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069133054), index, separator.GetKind(), separator.ToString())));
                return null;
            }

            index++;
        }

        // Hands a final semicolon back to the caller, in the same way ParseValue does after a
        // keyword.
        if (reader.Previous().GetKind() == ComponentValue.BlockKind.Token
            && reader.Previous().GetToken().Kind() == CssTokenKind.SemicolonToken)
        {
            reader.Rewind(1);
        }

        // ParseValue only comes here after seeing a function block, so an empty list means that
        // every function failed; the error is placed at the last consumed component.
        if (results.Count > 0)
        {
            return new TransformValue(results);
        }

        errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.Resolve(-1069133154), index)));
        return null;
    }

    /// <summary>
    /// Tries to parse a single function
    /// </summary>
    /// <param name="function">The function to parse</param>
    /// <param name="output">The output list to add the value to</param>
    /// <param name="errors">List of errors</param>
    /// <returns>Returns <c>true</c> when successful</returns>
    private static bool TryParseFunction(ArgumentList function, List<TransformPart> output, ValueItemList errors)
    {
        // Both null checks throw ArgumentNullException with resolved parameter names.
        if (function == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069133262));
        }
        if (output == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069132337));
        }

        string functionName = function.GetTarget().GetName();
        // Function names are matched case-insensitively: the first resolved name expects one
        // angle, the second expects one or two numbers, and any other name is reported at the
        // function's span.
        if (string.Equals(StringResolver.Resolve(-1069132348), functionName, StringComparison.OrdinalIgnoreCase))
        {
            DefaultValueWrapper angle;
            // An empty argument list fails without an error added here; a non-empty list gets its
            // own reader, so reading it does not move the outer reader.
            if (!CollectionHelpers.IsEmpty(function.GetArguments())
                && TryParseAngle(new ComponentValueReader(function.GetArguments()), out angle, errors))
            {
                output.Add(angle);
                return true;
            }
            return false;
        }

        if (string.Equals(StringResolver.Resolve(-1069132329), functionName, StringComparison.OrdinalIgnoreCase))
        {
            DualNumber numbers;
            if (!CollectionHelpers.IsEmpty(function.GetArguments())
                && TryParseNumbers(new ComponentValueReader(function.GetArguments()), out numbers, errors))
            {
                output.Add(numbers);
                return true;
            }
            return false;
        }

        errors.Add(new NamedOwner(function.GetSpan(), string.Format(StringResolver.Resolve(-1069132317), functionName)));
        return false;
    }

    /// <summary>
    /// Tries to parse a single angle
    /// </summary>
    /// <param name="reader">The component values to read from</param>
    /// <param name="angle">The parsed angle</param>
    /// <param name="errors">List of errors</param>
    /// <returns>Returns <c>true</c> when successful</returns>
    private static bool TryParseAngle(ComponentValueReader reader, out DefaultValueWrapper angle, ValueItemList errors)
    {
        // angle is preset to zero so the out parameter is assigned on every failure path.
        angle = new DefaultValueWrapper(Angle.Zero);
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069132391)));
            return false;
        }

        ComponentValue current = reader.Consume();
        if (current.GetKind() != ComponentValue.BlockKind.Token)
        {
            errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.Resolve(-1069132468), current.GetKind(), current.ToString())));
            return false;
        }

        // A unitless number is accepted only when it is zero: 0 gives Angle.Zero, while 5 is
        // rejected.
        if (current.GetToken().Kind() == CssTokenKind.NumberToken)
        {
            NumericToken number = (NumericToken)current.GetToken();
            if (number.GetValueSource().IsZeroValue())
            {
                angle = new DefaultValueWrapper(Angle.Zero);
            }
            else
            {
                errors.Add(new NamedOwner(number.Span(), string.Format(StringResolver.Resolve(-1069132505), number.ToString())));
                return false;
            }
        }
        else if (current.GetToken().Kind() == CssTokenKind.DimensionToken)
        {
            DimensionToken dimension = (DimensionToken)current.GetToken();
            // Angle.ParseUnit returns None for a unit that is not an angle unit; otherwise the
            // number is kept together with its unit.
            Angle.Unit unit = Angle.ParseUnit(dimension.GetUnit());
            if (unit == Angle.Unit.None)
            {
                errors.Add(new NamedOwner(dimension.Span(), string.Format(StringResolver.Resolve(-1069132550), dimension.GetUnit(), dimension.ToString())));
                return false;
            }

            Angle value = Angle.FromSource(dimension.GetValueSource(), unit);
            angle = new DefaultValueWrapper(value);
        }
        else
        {
            errors.Add(new NamedOwner(current.GetToken().Span(), string.Format(StringResolver.Resolve(-1069132616), current.GetToken().Kind(), current.GetToken().ToString())));
            return false;
        }

        // Only whitespace may follow the angle inside the function; the error message shows the
        // angle serialized, followed by the component that came after it.
        reader.ConsumeWhitespace();
        if (!reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.Resolve(-1069131839), angle.Unwrap().SerializeDefault(), reader.Peek().ToString())));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tries to parse one number or two comma separated numbers
    /// </summary>
    /// <param name="reader">The component values to read from</param>
    /// <param name="numbers">The parsed numbers</param>
    /// <param name="errors">List of errors</param>
    /// <returns>Returns <c>true</c> when successful</returns>
    private static bool TryParseNumbers(ComponentValueReader reader, out DualNumber numbers, ValueItemList errors)
    {
        // DualNumber.Empty is what the out parameter holds after any failure.
        numbers = DualNumber.Empty;
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.Resolve(-1069131957)));
            return false;
        }

        ComponentValue current = reader.Consume();
        if (current.GetKind() != ComponentValue.BlockKind.Token)
        {
            errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.Resolve(-1069131905), current.GetKind(), current.ToString())));
            return false;
        }

        NumericValue first;
        // Only a unitless number token is accepted; dimensions and percentages fall to the error
        // branch.
        if (current.GetToken().Kind() == CssTokenKind.NumberToken)
        {
            first = ((NumericToken)current.GetToken()).GetValueSource();
        }
        else
        {
            errors.Add(new NamedOwner(current.GetToken().Span(), string.Format(StringResolver.Resolve(-1069132077), current.GetToken().Kind(), current.GetToken().ToString())));
            return false;
        }

        reader.ConsumeWhitespace();
        // A lone number such as 2 gives DualNumber.Read(2).
        if (reader.IsAtEnd())
        {
            numbers = DualNumber.Read(first);
            return true;
        }

        ComponentValue separator = reader.Consume();
        if (separator.GetKind() != ComponentValue.BlockKind.Token)
        {
            errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069132208), first.ToString(), separator.GetKind().ToString(), separator.ToString())));
            return false;
        }

        // Only a comma may separate the two numbers. For 2 3, the whitespace is skipped at the
        // earlier step, 3 is taken as the separator, and it fails this test.
        if (separator.GetToken().Kind() != CssTokenKind.CommaToken)
        {
            errors.Add(new NamedOwner(separator.GetRawValue(), string.Format(StringResolver.Resolve(-1069135401), first.ToString(), separator.GetToken().Kind(), separator.GetToken().ToString())));
            return false;
        }

        reader.ConsumeWhitespace();
        // A trailing comma with no second number is an error.
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.Resolve(-1069135542), first.ToString())));
            return false;
        }

        ComponentValue next = reader.Consume();
        if (next.GetKind() != ComponentValue.BlockKind.Token)
        {
            errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069135620), first.ToString(), next.GetKind().ToString(), next.ToString())));
            return false;
        }

        if (next.GetToken().Kind() != CssTokenKind.NumberToken)
        {
            errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069135821), first.ToString(), next.GetToken().Kind(), next.GetToken().ToString())));
            return false;
        }

        NumericValue second = ((NumericToken)next.GetToken()).GetValueSource();
        reader.ConsumeWhitespace();
        // Nothing but whitespace may follow the second number; 2, 3 yields DualNumber.ReadPair(2,
        // 3).
        if (!reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.Resolve(-1069135005), first.ToString(), second.ToString(), reader.Peek().GetKind(), reader.Peek().ToString())));
            return false;
        }

        numbers = DualNumber.ReadPair(first, second);
        return true;
    }
}

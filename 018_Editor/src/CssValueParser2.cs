/*
 * Parses list-label and counter-reset style values from a component reader into ListLabelValue or
 * CounterReset objects. Each public parser first reads one value through CssTreeParser.gcw and
 * maps the global keywords, and one resolved keyword, straight to static instances. Any other
 * keyword makes it step the reader back and hand the tokens to ReadItems, which builds a list of
 * Identifier3 name/number pairs. Both parsers return null when the input does not fit, and throw
 * only for a value kind their switch does not handle.
 */
using System;
using System.Collections.Generic;

internal static class CssValueParser2
{
    internal static ListLabelValue ParseCommonValue(
        ComponentValueReader optionContext )
    {
        // A null result from gcw means no value could be read, so nothing more is parsed.
        CssPropertyValue keyword = CssTreeParser.gcw( optionContext );
        if ( keyword == null )
            return null;
        CssPropertyValue.ValueKind keywordKind = keyword.GetKind();
        switch ( keywordKind )
        {
            case CssPropertyValue.ValueKind.Inherit:
                return ListLabelValue.Inherit;
            case CssPropertyValue.ValueKind.Initial:
                return ListLabelValue.Initial;
            case CssPropertyValue.ValueKind.Unset:
                return ListLabelValue.Unset;
            // A length is never accepted here, so the parse fails with null rather than an
            // exception.
            case CssPropertyValue.ValueKind.Length:
                return null;
            case CssPropertyValue.ValueKind.Keyword:
                // Only this one keyword, compared case-insensitively, maps to Default; any other
                // identifier breaks out to be read as the first list item.
                if ( string.Equals( StringResolver.bsm( -1069024623 ),
                        keyword.GetKeyword(),
                        StringComparison.OrdinalIgnoreCase ) )
                {
                    return ListLabelValue.Default;
                }
                break;
            // Any kind not listed is unexpected, so the message carries the kind both as a name
            // and as its numeric value.
            default:
                throw new InvalidOperationException( string.Format(
                    StringResolver.bsm( -1069025196 ),
                    keyword.GetKind(),
                    (int)keyword.GetKind(),
                    StringResolver.bsm( -1069149258 ) ) );
        }
        // Steps back one component so the identifier just examined is read again by ReadItems as
        // the first item.
        optionContext.Rewind( 1 );
        List<Identifier3> values = ReadItems( optionContext );
        if ( values == null )
            return null;
        return ListLabelValue.FromCounters( values );
    }

    /// <summary>
    /// Follows the same steps as ParseCommonValue but yields CounterReset instances, with a
    /// different resolved string in the error message.
    /// </summary>
    internal static CounterReset ParseSpecialValue(
        ComponentValueReader optionContext )
    {
        CssPropertyValue keyword = CssTreeParser.gcw( optionContext );
        if ( keyword == null )
            return null;
        CssPropertyValue.ValueKind keywordKind = keyword.GetKind();
        switch ( keywordKind )
        {
            case CssPropertyValue.ValueKind.Inherit:
                return CounterReset.Inherit;
            case CssPropertyValue.ValueKind.Initial:
                return CounterReset.Initial;
            case CssPropertyValue.ValueKind.Unset:
                return CounterReset.Unset;
            case CssPropertyValue.ValueKind.Length:
                return null;
            case CssPropertyValue.ValueKind.Keyword:
                if ( string.Equals( StringResolver.bsm( -1069024623 ),
                        keyword.GetKeyword(),
                        StringComparison.OrdinalIgnoreCase ) )
                {
                    return CounterReset.DefaultValue;
                }
                break;
            default:
                throw new InvalidOperationException( string.Format(
                    StringResolver.bsm( -1069025196 ),
                    keyword.GetKind(),
                    (int)keyword.GetKind(),
                    StringResolver.bsm( -1069149340 ) ) );
        }
        optionContext.Rewind( 1 );
        List<Identifier3> values = ReadItems( optionContext );
        if ( values == null )
            return null;
        return CounterReset.CreateFromList( values );
    }

    /// <summary>
    /// Reads identifiers, each optionally followed by a number, until a semicolon or end of input.
    /// customPropertyName holds a name still waiting for its number, and expectProperty is true
    /// while one is pending. For example, a 2 b c then end of input (with 2 not of kind Number)
    /// gives (a, 2), (b), (c).
    /// </summary>
    static List<Identifier3> ReadItems( ComponentValueReader optionContext )
    {
        string customPropertyName;

        List<Identifier3> values = new List<Identifier3>();
        bool expectProperty = false;
        customPropertyName = null;

        while ( true )
        {
            ComponentValue component = optionContext.Consume();
            switch ( component.GetKind() )
            {
                // Any simple block or function block makes the whole list invalid.
                case ComponentValue.BlockKind.SimpleBlock:
                    return null;
                case ComponentValue.BlockKind.FunctionBlock:
                    return null;
            }

            Token token = component.GetToken();
            switch ( token.GetKind() )
            {
                case CssTokenKind.IdentToken:
                    IdentifierValue pp = (IdentifierValue)token;
                    if ( !expectProperty )
                    {
                        customPropertyName = pp.GetName();
                        expectProperty = true;
                    }
                    else
                    {
                        // A second identifier in a row means the pending name got no number, so it
                        // is stored alone and the new name becomes pending.
                        var value = new Identifier3( customPropertyName );
                        customPropertyName = pp.GetName();
                        values.Add( value );
                    }
                    break;
                case CssTokenKind.NumberToken:
                    NumericToken number = (NumericToken)token;
                    // A number whose kind is Number is rejected outright.
                    if ( number.GetValue().GetKind() == NumericValue.NumericKind.Number )
                    {
                        return null;
                    }
                    // A number with no pending name before it is invalid.
                    if ( !expectProperty )
                    {
                        return null;
                    }
                    expectProperty = false;
                    int value3 = number.GetValue().AsInt();
                    Identifier3 value2 = new Identifier3( customPropertyName, value3 );
                    customPropertyName = null;
                    values.Add( value2 );
                    break;
                case CssTokenKind.WhitespaceToken:
                    break;
                case CssTokenKind.SemicolonToken:
                case CssTokenKind.EofToken:
                    // Flushes a final name that never received a number.
                    if ( customPropertyName != null )
                    {
                        var value = new Identifier3( customPropertyName );
                        values.Add( value );
                    }
                    // The semicolon is pushed back so the caller still sees it; end of input is
                    // not pushed back.
                    if ( token.GetKind() == CssTokenKind.SemicolonToken )
                    {
                        optionContext.Rewind( 1 );
                    }
                    return values;
                // Any other token kind fails the whole list.
                default:
                    return null;
            }
        }
    }
}

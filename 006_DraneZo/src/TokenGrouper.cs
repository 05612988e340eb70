/*
 * Defines a non-inherited position-pair property "PositionEvenOdd" that splits its value into the
 * dependent properties "PositionEven" and "PositionOdd". BuildParameterMap tokenizes the value and
 * returns one token list for each dependency key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class TokenGrouper : DependencyResolver
{
    // Properties
    [SpecialName]
    public override string GetKeyName()
    {
        return "PositionEvenOdd";
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PositionPair;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.PositionEvenOdd;
    }

    public override List<string> GetDependencyKeys()
    {
        // These keys match the keys of the map that BuildParameterMap returns.
        return new List<string> { "PositionEven", "PositionOdd" };
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        IMeasurement[] source = TokenSplitter.Split(value).ToArray();
        List<IMeasurement> evenTokens = new List<IMeasurement>();
        List<IMeasurement> oddTokens = new List<IMeasurement>();
        // A single token whose Int16 is 0x23 goes to the even list as a new token carrying only
        // its label. The odd list then stays empty, with no marker.
        if ((source.Length == 1) && (source[0].GetInt16() == 0x23))
        {
            evenTokens.Add(TokenSplitter.CreateToken(null, source[0].GetLabel()));
        }
        else
        {
            // Otherwise the tokens split at the first token whose Int16 is 4, and that token is
            // dropped. For example, a, separator, b, c gives even [a] and odd [b, c].
            evenTokens = source.TakeWhile(token => token.GetInt16() != 4).ToList();
            oddTokens = new List<IMeasurement>();
            if (evenTokens.Count() < source.Length)
            {
                oddTokens = source.Skip(evenTokens.Count() + 1).ToList();
            }
            // An empty side gets a missing marker, as the odd side does when no separator is
            // found.
            if (evenTokens.Count == 0)
            {
                evenTokens.Add(CreateMissingMarker());
            }
            if (oddTokens.Count == 0)
            {
                oddTokens.Add(CreateMissingMarker());
            }
        }
        return new Dictionary<string, IList<IMeasurement>> { 
            { 
                "PositionEven",
                evenTokens
            },
            { 
                "PositionOdd",
                oddTokens
            }
        };
    }
}

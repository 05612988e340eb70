/*
 * Turns one property value into six named token lists, one for each dependency key, in the same
 * key order. A value whose Floor() is null and whose type code is 35 yields six empty lists.
 * Otherwise the tokens are split at the first type-4 token. Each part is then sorted the same way,
 * except that the identifier created for a marker token differs between the parts.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ElementGroupBuilder : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580408878);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ElementGroups;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580377192),
            StringDecoder2.GetString(1580377156),
            StringDecoder2.GetString(1580377203),
            StringDecoder2.GetString(1580379307),
            StringDecoder2.GetString(1580379380),
            StringDecoder2.GetString(1580379292)
        };
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        var firstValues = new List<IMeasurement>();
        var secondValues = new List<IMeasurement>();
        var stringValues = new List<IMeasurement>();
        var firstNamedValues = new List<IMeasurement>();
        var secondNamedValues = new List<IMeasurement>();
        var extraValues = new List<IMeasurement>();

        // Only this single-keyword shape skips splitting; every other value goes through
        // TokenSplitter.
        bool isSingleKeyword = value.Floor() == null && value.GetInt16() == 35;
        if (!isSingleKeyword)
        {
            IMeasurement[] tokens = TokenSplitter.Split(value).ToArray();
            // Only the first type-4 token separates the parts; any later one falls into the second
            // part's lists.
            List<IMeasurement> firstPart = tokens.TakeWhile(token => token.GetInt16() != 4).ToList();
            var secondPart = new List<IMeasurement>();
            // With no separator, firstPart holds every token and secondPart stays empty.
            if (firstPart.Count < tokens.Length)
            {
                secondPart = tokens.Skip(firstPart.Count + 1).ToList();
            }

            // Computed before the loop, so a marker label anywhere in the part moves every
            // ordinary token into the named list, including tokens before the marker. For example,
            // with tokens X, marker, Y, both X and Y go to firstNamedValues.
            bool firstHasNamed = firstPart.Any(token => token.GetInt16() == 35 && token.GetLabel() == StringDecoder2.GetString(1580410914));
            foreach (IMeasurement token in firstPart)
            {
                if (token.GetInt16() == 36)
                {
                    stringValues.Add(token);
                }
                else if (token.GetInt16() == 35 && token.GetLabel() == StringDecoder2.GetString(1580410914))
                {
                    // The marker token itself is not kept; a newly created identifier goes into
                    // extraValues in its place.
                    extraValues.Add(TokenSplitter.CreateIdentifier(null, StringDecoder2.GetString(1580689186)));
                }
                else if (token.GetInt16() == 35 && token.GetLabel() == StringDecoder2.GetString(1580410926))
                {
                    // Type-35 tokens with this other label are kept as-is in extraValues.
                    extraValues.Add(token);
                }
                else if (firstHasNamed)
                {
                    firstNamedValues.Add(token);
                }
                else
                {
                    firstValues.Add(token);
                }
            }

            bool secondHasNamed = secondPart.Any(token => token.GetInt16() == 35 && token.GetLabel() == StringDecoder2.GetString(1580410914));
            foreach (IMeasurement token in secondPart)
            {
                if (token.GetInt16() == 36)
                {
                    stringValues.Add(token);
                }
                else if (token.GetInt16() == 35 && token.GetLabel() == StringDecoder2.GetString(1580410914))
                {
                    // Same sorting as the first part, but the marker maps to a different created
                    // identifier, so the two parts stay distinguishable within extraValues.
                    extraValues.Add(TokenSplitter.CreateIdentifier(null, StringDecoder2.GetString(1580671650)));
                }
                else if (token.GetInt16() == 35 && token.GetLabel() == StringDecoder2.GetString(1580410926))
                {
                    extraValues.Add(token);
                }
                else if (secondHasNamed)
                {
                    secondNamedValues.Add(token);
                }
                else
                {
                    secondValues.Add(token);
                }
            }
        }

        return new Dictionary<string, IList<IMeasurement>>
        {
            { StringDecoder2.GetString(1580377192), firstValues },
            { StringDecoder2.GetString(1580377156), secondValues },
            { StringDecoder2.GetString(1580377203), stringValues },
            { StringDecoder2.GetString(1580379307), firstNamedValues },
            { StringDecoder2.GetString(1580379380), secondNamedValues },
            { StringDecoder2.GetString(1580379292), extraValues }
        };
    }
}

/*
 * Splits a non-inherited Pair shorthand value into a first part and a second part. Keywords are
 * sorted by checking them against the keyword registries of the PairFirst and PairSecond
 * properties. The two resulting lists are keyed by the same names that GetDependencyKeys returns,
 * and every token that cannot be placed makes the method throw.
 */
using System.Collections.Generic;

internal sealed class PairShorthand : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376724);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Pair;
    }

    public override bool IsInherited()
    {
        return false;
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement property)
    {
        // Both handlers are cast to NamedValueParser so that their keyword registries can be used
        // to decide which slot a keyword fills.
        Registry2<CssValue3> firstKeywords = ((NamedValueParser)engine.GetProperty(ValueKind2.PairFirst)).GetKeywords();
        Registry2<CssValue3> secondKeywords = ((NamedValueParser)engine.GetProperty(ValueKind2.PairSecond)).GetKeywords();
        IMeasurement first = null;
        IMeasurement second = null;

        foreach (IMeasurement token in TokenSplitter.Enumerate(property))
        {
            short tokenType = token.GetInt16();
            switch (tokenType)
            {
                // A type 12 or 51 token fills both slots at once and must be the only token. It
                // throws if a keyword came before it, and any token after it throws because the
                // slots are already filled.
                case 12:
                case 51:
                    if (first != null || second != null)
                    {
                        throw CharUtils.DuplicateName(token.GetLabel());
                    }

                    first = token;
                    second = token;
                    break;
                case 35:
                    // Keywords are lowercased before lookup, and the PairFirst registry is checked
                    // first. A keyword found in both registries therefore always goes to the first
                    // slot.
                    string keyword = token.GetLabel().ToLowerInvariant();
                    if (firstKeywords.Find(keyword) != null)
                    {
                        // Each slot takes one token. For example, two keywords that are both in
                        // the PairFirst registry make the second one throw.
                        if (first != null)
                        {
                            throw CharUtils.DuplicateName(token.GetLabel());
                        }

                        first = token;
                        break;
                    }

                    if (secondKeywords.Find(keyword) != null)
                    {
                        if (second != null)
                        {
                            throw CharUtils.DuplicateName(token.GetLabel());
                        }

                        second = token;
                        break;
                    }

                    throw CharUtils.DuplicateName(token.GetLabel());
                default:
                    throw CharUtils.DuplicateName(token.GetLabel());
            }
        }

        // A slot that received no token yields an empty list rather than being left out of the
        // map.
        List<IMeasurement> firstList = new List<IMeasurement>();
        if (first != null)
        {
            firstList.Add(first);
        }

        List<IMeasurement> secondList = new List<IMeasurement>();
        if (second != null)
        {
            secondList.Add(second);
        }

        // The keys must match GetDependencyKeys, which returns the same two names in the same
        // order.
        return new Dictionary<string, IList<IMeasurement>>
        {
            { StringDecoder2.GetString(1580376713), firstList },
            { StringDecoder2.GetString(1580376740), secondList }
        };
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580376713),
            StringDecoder2.GetString(1580376740)
        };
    }
}

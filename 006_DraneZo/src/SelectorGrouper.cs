/*
 * Splits a value into tokens and sorts them into two lists, stored under two decoded keys.
 * GetDependencyKeys reports the same keys in the same order. Token types 12 and 51 go into both
 * lists, and type 36 goes only into the included list. Type 35 goes into one list or the other,
 * depending on a registry lookup. Any other type throws.
 */
using System.Collections.Generic;

internal sealed class SelectorGrouper : DependencyResolver
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        string keyName = StringDecoder2.GetString(1580381440);
        return keyName;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)284;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        short tokenType;
        List<IMeasurement> included, excluded;
        // The registry comes from the handler of property 287, cast to NamedValueParser.
        Registry2<CssValue3> registry = ((NamedValueParser)(object)engine.GetProperty((ValueKind2)287)).__nfadff5bf2873f82e5cdd3424();
        included = new List<IMeasurement>();
        excluded = new List<IMeasurement>();
        foreach (var token in TokenSplitter.dlsn(value))
        {
            tokenType = token.GetInt16();
            switch (tokenType)
            {
                case 12:
                case 51:
                    included.Add(token);
                    excluded.Add(token);
                    break;
                case 35:
                    // The registry is queried with the lower-cased label, so the label's case does
                    // not affect the match.
                    string name = token.GetLabel().ToLowerInvariant();
                    if (registry.faun(name))
                    {
                        included.Add(token);
                    }
                    else
                    {
                        excluded.Add(token);
                    }

                    break;
                case 36:
                    included.Add(token);
                    break;
                default:
                    // One unexpected token type aborts the whole map with the exception built by
                    // PropertyHandlerBase.CreateShort.
                    throw PropertyHandlerBase.CreateShort(token.GetInt16());
            }
        }

        // The first key holds the excluded list and the second holds the included list.
        var map = new Dictionary<string, IList<IMeasurement>>()
        {
            {
                StringDecoder2.GetString(1580381531), excluded
            }
            ,
            {
                StringDecoder2.GetString(1580381484), included
            }

        };
        return map;
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>() {StringDecoder2.GetString(1580381531), StringDecoder2.GetString(1580381484)};
    }
}

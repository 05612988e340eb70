/*
 * Expands a shorthand of one to four values into four separate side properties, none of them
 * inherited. The value is split into tokens and the missing sides are copied from the given ones.
 * Each of the four dependency keys then receives a one-item list holding its token.
 */
using System.Collections.Generic;

internal sealed class BoxSideShorthand : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725805);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BoxSides;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>() { StringDecoder2.GetString(1580725995), StringDecoder2.GetString(1580725982), StringDecoder2.GetString(1580725792), StringDecoder2.GetString(1580725964) };
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        IList<IMeasurement> parts = TokenSplitter.Split(value);
        // One token fills all four sides (a,a,a,a). Two tokens give a,b,a,b and three give
        // a,b,c,b. Four tokens are kept as they are.
        switch (parts.Count)
        {
            case 1:
                parts.Add(parts[0]);
                parts.Add(parts[0]);
                parts.Add(parts[0]);
                break;
            case 2:
                parts.Add(parts[0]);
                parts.Add(parts[1]);
                break;
            case 3:
                parts.Add(parts[1]);
                break;
        }
        // Five or more tokens are rejected with an exception built from the fifth token.
        if (parts.Count > 4)
        {
            throw PropertyHandlerBase.CreateFromToken(parts[4]);
        }
        // The key order matches the token order, so token 0 goes to the first dependency key and
        // token 3 to the last.
        return new Dictionary<string, IList<IMeasurement>>()
        {
            { StringDecoder2.GetString(1580725995), new List<IMeasurement>() { parts[0] } },
            { StringDecoder2.GetString(1580725982), new List<IMeasurement>() { parts[1] } },
            { StringDecoder2.GetString(1580725792), new List<IMeasurement>() { parts[2] } },
            { StringDecoder2.GetString(1580725964), new List<IMeasurement>() { parts[3] } }
        };
    }
}

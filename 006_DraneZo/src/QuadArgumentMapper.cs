/*
 * Expands a shorthand of one to four tokens into four single-token entries, one for each
 * dependency key. It follows the usual box-side repetition pattern. One value a becomes a a a a,
 * and two values a b become a b a b. Three values a b c become a b c b.
 */
using System.Collections.Generic;

internal sealed class QuadArgumentMapper : DependencyResolver
{
    public override string GetKeyName() => StringDecoder2.GetString(1580726108);

    public override ValueKind2 GetValueType() => ValueKind2.FourSides;

    public override bool IsInherited() => false;

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        IList<IMeasurement> parts = TokenSplitter.Split(value);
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

        // A fifth token is rejected, and the error is built from that token.
        if (parts.Count > 4)
        {
            throw PropertyHandlerBase.CreateFromToken(parts[4]);
        }

        return new Dictionary<string, IList<IMeasurement>>
        {
            { StringDecoder2.GetString(1580692139), new List<IMeasurement> { parts[0] } },
            { StringDecoder2.GetString(1580692217), new List<IMeasurement> { parts[1] } },
            { StringDecoder2.GetString(1580692006), new List<IMeasurement> { parts[2] } },
            { StringDecoder2.GetString(1580692177), new List<IMeasurement> { parts[3] } }
        };
    }

    /// <summary>
    /// Returns the same four keys, in the same order, that BuildParameterMap uses for parts[0] to
    /// parts[3].
    /// </summary>
    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580692139),
            StringDecoder2.GetString(1580692217),
            StringDecoder2.GetString(1580692006),
            StringDecoder2.GetString(1580692177)
        };
    }
}

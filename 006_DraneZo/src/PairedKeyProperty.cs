/*
 * Maps one non-inherited value onto two dependent keys, which GetDependencyKeys returns in the
 * same order that BuildParameterMap fills them. When the value's Floor() is non-null, the split
 * tokens are divided between the keys; otherwise the whole value drives both.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class PairedKeyProperty : DependencyResolver
{
    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580726284);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PairedKey;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
        if (value.Floor() != null)
        {
            // Only the first two tokens are indexed, so the split must yield at least two; any
            // further tokens are ignored.
            IList<IMeasurement> list = TokenSplitter.Split(value);
            return new Dictionary<string, IList<IMeasurement>>
            {
                { StringDecoder2.GetString(1580378252), new List<IMeasurement> { list[0] } },
                { StringDecoder2.GetString(1580378365), new List<IMeasurement> { list[1] } }
            };
        }

        // Both keys receive the same list instance, which holds the whole value.
        List<IMeasurement> list2 = new List<IMeasurement>();
        list2.Add(value);
        Dictionary<string, IList<IMeasurement>> dictionary = new Dictionary<string, IList<IMeasurement>>();
        dictionary.Add(StringDecoder2.GetString(1580378252), list2);
        dictionary.Add(StringDecoder2.GetString(1580378365), list2);
        return dictionary;
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580378252),
            StringDecoder2.GetString(1580378365)
        };
    }
}

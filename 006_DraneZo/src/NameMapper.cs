/*
 * Translates names through a fixed table of eight pairs built once in the static constructor, and
 * through the inverse of that table. Translate maps forward and ReverseTranslate maps back; a name
 * missing from the relevant table is returned unchanged, so both act as identity outside the
 * table.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class NameMapper
{
    private static System.Collections.Generic.Dictionary<string, string>
        forwardMap;

    private static System.Collections.Generic.Dictionary<string, string>
        reverseMap;

    static NameMapper()
    {
        forwardMap = new System.Collections.Generic.Dictionary<string, string>
        {
            { StringDecoder2.GetString(1579582585), StringDecoder2.GetString(1579582472) },
            { StringDecoder2.GetString(1579582490), StringDecoder2.GetString(1579582503) },
            { StringDecoder2.GetString(1579582515), StringDecoder2.GetString(1579582684) },
            { StringDecoder2.GetString(1579582696), StringDecoder2.GetString(1579582709) },
            { StringDecoder2.GetString(1579582593), StringDecoder2.GetString(1579582635) },
            { StringDecoder2.GetString(1579583308), StringDecoder2.GetString(1579583319) },
            { StringDecoder2.GetString(1579583353), StringDecoder2.GetString(1579583232) },
            { StringDecoder2.GetString(1579583274), StringDecoder2.GetString(1579583287) }
        };
        // The reverse map is derived from the forward one so the two cannot drift apart. If two
        // forward entries shared a value, Add would throw during type initialization, and that
        // would surface as a TypeInitializationException on first use.
        reverseMap = new System.Collections.Generic.Dictionary<string, string>();
        foreach (System.Collections.Generic.KeyValuePair<string, string> pair in forwardMap)
        {
            reverseMap.Add(pair.Value, pair.Key);
        }
    }

    internal static string Translate(string name)
    {
        string translated;
        System.Collections.Generic.Dictionary<string, string>
             map = forwardMap;
        string key = name;

        // A null name makes TryGetValue throw ArgumentNullException rather than being returned
        // unchanged.
        if (map.TryGetValue(key, out translated))
        {
            return translated;
        }

        return name;
    }

    internal static string ReverseTranslate(string name)
    {
        string translated;
        System.Collections.Generic.Dictionary<string, string>
             map = reverseMap;
        string key = name;

        if (map.TryGetValue(key
                , out translated))
        {
            return translated;
        }

        return name;
    }
}

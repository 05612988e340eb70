/*
 * Maps names through a fixed two-way table. Translate and TranslateBack return the input unchanged
 * when it has no entry.
 */
using System.Collections.Generic;

internal sealed class TranslationTable
{
    private static Dictionary<string, string> _forward = new Dictionary<string, string>();
    private static Dictionary<string, string> _backward = new Dictionary<string, string>();
    static TranslationTable()
    {
        // Dictionary.Add throws on a repeated key, so a duplicate name, or a duplicate target once
        // inverted, makes the type's initializer fail and every later use throws
        // TypeInitializationException.
        _forward.Add(StringTable5.Lookup(-843648216), StringTable5.Lookup(-843648057));
        _forward.Add(StringTable5.Lookup(-843648043), StringTable5.Lookup(-843648030));
        _forward.Add(StringTable5.Lookup(-843648002), StringTable5.Lookup(-843648117));
        _forward.Add(StringTable5.Lookup(-843648089), StringTable5.Lookup(-843648076));
        _forward.Add(StringTable5.Lookup(-843645888), StringTable5.Lookup(-843645850));
        _forward.Add(StringTable5.Lookup(-843645829), StringTable5.Lookup(-843645934));
        _forward.Add(StringTable5.Lookup(-843645912), StringTable5.Lookup(-843645745));
        _forward.Add(StringTable5.Lookup(-843645723), StringTable5.Lookup(-843645710));
        // Builds the reverse table by inverting each forward pair.
        foreach (KeyValuePair<string, string> pair in _forward)
        {
            _backward.Add(pair.Value, pair.Key);
        }
    }

    internal static string Translate(string name)
    {
        string translated;
        // If A maps to B, Translate(A) is B and TranslateBack(B) is A, but Translate(B) stays B
        // unless B is itself a key; a null name throws ArgumentNullException.
        if (_forward.TryGetValue(name, out translated))
        {
            return translated;
        }

        return name;
    }

    internal static string TranslateBack(string name)
    {
        string original;
        if (_backward.TryGetValue(name, out original))
        {
            return original;
        }

        return name;
    }
}

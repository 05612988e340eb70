/*
 * Dictionary of named boolean flags whose two setters store a value under fixed keys, replacing
 * any earlier entry.
 */
using System.Collections.Generic;

internal sealed class FlagDictionary : Dictionary<string, bool>
{
    internal void SetFlagOne(bool value)
    {
        base[StringDecoder2.GetString(1580458746)] = value;
    }

    internal void SetFlagTwo(bool value)
    {
        base[StringDecoder2.GetString(1580392753)] = value;
    }
}

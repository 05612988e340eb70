/*
 * Supplies NameCodeMapBase with a static table that maps two names from StringTable5 to the codes
 * 1 and 2.
 */
using System.Collections.Generic;

internal sealed class LengthAdjustProvider : NameCodeMapBase
{
    private static readonly Dictionary<string, ushort> BODY_TYPE_TABLE;

    static LengthAdjustProvider()
    {
        BODY_TYPE_TABLE = new Dictionary<string, ushort>();
        // Dictionary.Add throws if both lookups give the same key.
        BODY_TYPE_TABLE.Add(StringTable5.Lookup(-844724476), (ushort)1);
        BODY_TYPE_TABLE.Add(StringTable5.Lookup(-844916668), (ushort)2);
    }

    protected override Dictionary<string, ushort> GetNameCodes()
    {
        // The shared table itself is returned, not a copy.
        return BODY_TYPE_TABLE;
    }
}

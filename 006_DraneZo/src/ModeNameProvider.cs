/*
 * Supplies NameCodeMapBase with a fixed table in which two names from StringTable5 get the codes 1
 * and 2.
 */
using System.Collections.Generic;

internal sealed class ModeNameProvider : NameCodeMapBase
{
    private static readonly Dictionary<string, ushort> BODY_TYPE_TABLE;

    static ModeNameProvider()
    {
        BODY_TYPE_TABLE = new Dictionary<string, ushort>();
        // The table is filled once in the static constructor; a duplicate name would make Add
        // throw there.
        BODY_TYPE_TABLE.Add(StringTable5.Lookup(-845002977), (ushort)1);
        BODY_TYPE_TABLE.Add(StringTable5.Lookup(-844991874), (ushort)2);
    }

    protected override Dictionary<string, ushort> GetNameCodes()
    {
        // Every call returns the same dictionary instance.
        return BODY_TYPE_TABLE;
    }
}

/*
 * Defines two fixed instances, each pairing a name from the string table with two ids (9 and 40,
 * or 10 and 40). The private constructor makes these the only instances, and the getters return
 * the ids converted from uint to int.
 */
using System;

internal sealed class CacheDimensions : CipherParameters
{
    private readonly string typeName;

    private readonly uint primaryId;

    private readonly uint secondaryId;

    private CacheDimensions(string name, uint primary, uint secondary)
    {
        typeName = name;
        primaryId = primary;
        secondaryId = secondary;
    }

    public static readonly CacheDimensions ShortForm = new CacheDimensions(StringTable.xjd(-301614581), 9u, 40u);

    public static readonly CacheDimensions LongForm = new CacheDimensions(StringTable.xjd(-301614469), 10u, 40u);

    public int GetPrimaryId()
    {
        return Convert.ToInt32(primaryId);
    }

    public int GetSecondaryId()
    {
        return Convert.ToInt32(secondaryId);
    }

    public string GetTypeName()
    {
        return typeName;
    }
}

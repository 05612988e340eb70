/*
 * Gives the base validator a static table, filled once, that maps two looked-up names to type
 * codes 1 and 2.
 */
using System.Collections.Generic;

internal sealed class TypeCodeMap : BaseTemplateValidator
{
    private static readonly Dictionary<string, ushort> hashtable;

    static TypeCodeMap()
    {
        hashtable = new Dictionary<string, ushort>();
        hashtable.Add(StringTable5.Lookup(-844740210), (ushort)1);
        hashtable.Add(StringTable5.Lookup(-844916684), (ushort)2);
    }

    protected override Dictionary<string, ushort> GetTypeCodes()
    {
        return hashtable;
    }
}

/*
 * Builds two static name-keyed tables once, in the static constructor, before the class is first
 * used. In the first table, each key is also passed as the first argument of its ResourceInfo, and
 * in the second, each key is the only or first argument of its ResourceOption. A lookup therefore
 * returns an object built from the same string as its key.
 */
using System.Collections.Generic;

internal sealed class LookupRegistry
{
    internal static Dictionary<string, ResourceInfo> RtlByName;
    internal static Dictionary<string, ResourceOption> RjzByName;

    static LookupRegistry()
    {
        RtlByName = new Dictionary<string, ResourceInfo>();
        RjzByName = new Dictionary<string, ResourceOption>();
        // Dictionary.Add throws ArgumentException on a duplicate key, so two equal key strings
        // would make the static constructor fail and leave the type unusable behind
        // TypeInitializationException.
        RtlByName.Add(StringTable.axlb(1487953352), new ResourceInfo(StringTable.axlb(1487953352), StringTable.axlb(1488340182)));
        RtlByName.Add(StringTable.axlb(1487950875), new ResourceInfo(StringTable.axlb(1487950875), StringTable.axlb(1488340025)));
        // Several entries share the same second value; only the keys have to differ.
        RtlByName.Add(StringTable.axlb(1487950955), new ResourceInfo(StringTable.axlb(1487950955), StringTable.axlb(1488340022)));
        RtlByName.Add(StringTable.axlb(1487951083), new ResourceInfo(StringTable.axlb(1487951083), StringTable.axlb(1488340022)));
        RtlByName.Add(StringTable.axlb(1487940326), new ResourceInfo(StringTable.axlb(1487940326), StringTable.axlb(1488340022)));
        RtlByName.Add(StringTable.axlb(1487953227), new ResourceInfo(StringTable.axlb(1487953227), StringTable.axlb(1488339968)));
        RjzByName.Add(StringTable.axlb(1487077180), new ResourceOption(StringTable.axlb(1487077180)));
        // Only this option passes an extra argument, 1; the others use the single-argument
        // constructor.
        RjzByName.Add(StringTable.axlb(1487901781), new ResourceOption(StringTable.axlb(1487901781), 1));
        RjzByName.Add(StringTable.axlb(1487952320), new ResourceOption(StringTable.axlb(1487952320)));
        RjzByName.Add(StringTable.axlb(1487952336), new ResourceOption(StringTable.axlb(1487952336)));
        RjzByName.Add(StringTable.axlb(1487028109), new ResourceOption(StringTable.axlb(1487028109)));
        RjzByName.Add(StringTable.axlb(1487383209), new ResourceOption(StringTable.axlb(1487383209)));
    }
}

/*
 * Caches lists of cys per ResourceEntry on top of the owner's eni.enj base, and only the
 * age-taking add stores entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class ResourceEntryCache : eni.enj<ResourceEntry, List<cys>>
{
    public ResourceEntryCache(eni owner) : base(owner)
    {
        // Limits are 100 entries and an age bound of 2000.
        maxCount = 100;
        maxAge = 2000;
    }

    public override bool TryGetValue(ResourceEntry entry, out List<cys> values)
    {
        return base.TryGetValue(entry, out values);
    }

    public override void __n0424c9bf9eadaf335e135955(ResourceEntry entry, List<cys> values)
    {
        // The two-argument add always throws, so callers must supply an age.
        throw new NotSupportedException(StringTable.aavq(243736727));
    }

    public void __n0424c9bf9eadaf335e135955(ResourceEntry entry, List<cys> values, long age)
    {
        // An entry with age 1999 is stored, while one aged 2000 or more is silently dropped.
        if (age < (long)maxAge)
        {
            base.__n0424c9bf9eadaf335e135955(entry, values);
        }
    }

    protected override bool ShouldEvict(SafeDictionary<ResourceEntry, List<cys>> entries)
    {
        // Returns true once the count reaches 100.
        return ((Dictionary<ResourceEntry, List<cys>>)entries).Count >= maxCount;
    }
}

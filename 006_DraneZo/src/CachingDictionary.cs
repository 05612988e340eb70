/*
 * Wraps a NamedValueMap behind the same IAttributeMap2 interface and remembers the last entry
 * found or stored, so repeated lookups of one name skip the inner map. Get, TryGetValue and Set
 * refresh this one-entry cache, and removal clears it when it holds the removed name. The cache is
 * matched by the entry's own GetName value, not by the key it was stored under.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class CachingDictionary : IAttributeMap2, IEnumerable<KeyValuePair<String, NamedEntity>>
{

    public CachingDictionary()
    {
        mFonts = new NamedValueMap();
    }

    public void __n155dbc7e984e94610add201b(String key)
    {
        // The inner map is updated first, and then the cached entry is dropped too, or Get would
        // keep returning the removed entry.
        mFonts.__n155dbc7e984e94610add201b(key);
        if ((mPrevFont != null) && (mPrevFont.GetName() == key))
        {
            this.mPrevFont = null;
        }
    }

    public NamedEntity Get(String key)
    {
        if ((mPrevFont != null) && (mPrevFont.GetName() == key))
        {
            return mPrevFont;
        }
        NamedEntity ont = mFonts.Get(key);
        // Misses are not cached, so a null result leaves the previously cached entry in place.
        if (ont != null)
        {
            mPrevFont = ont;
        }
        return ont;
    }

    public bool TryGetValue(String name, out NamedEntity value)
    {
        if ((mPrevFont != null) && (mPrevFont.GetName() == name))
        {
            value = mPrevFont;
            return true;
        }

        bool retVal = mFonts.TryGetValue(name, out value);
        if (retVal)
        {
            mPrevFont = value;
        }
        return retVal;
    }

    [System.Runtime.CompilerServices.SpecialName] public int Count()
    {
        return mFonts.Count();
    }

    [System.Runtime.CompilerServices.SpecialName] public IEnumerable<NamedEntity> __n7535d0428b4be4b2f722cfea()
    {
        return mFonts.__n7535d0428b4be4b2f722cfea();
    }

    public IEnumerator<KeyValuePair<String, NamedEntity>> GetEnumerator()
    {
        return mFonts.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public NamedEntity Set(String key, NamedEntity value)
    {
        NamedEntity retVal;
        mFonts.Set(key, value);
        CachingDictionary local = this;

        // Caches the stored value, but a later lookup only hits the cache if value.GetName()
        // equals this key; otherwise it falls through to the inner map.
        local.mPrevFont = retVal = value;
        return retVal;
    }

    private IAttributeMap2 mFonts;
    private NamedEntity mPrevFont;
}

/*
 * Resolves a reference from a table: gbeq is set from the entry under key, or else from the entry
 * under a fixed table prefix plus key. If neither is present, gbeq is left unchanged.
 */
using System;
using DraneZo;

sealed class KeyedReferenceLoader : ReferenceBase 
{
    private readonly string key;

    public KeyedReferenceLoader(string key)
    {
        this.key = key;
    }
	
    internal override void LoadReference(System.Collections.IDictionary htbl)
	{
        if (htbl.Contains(key))
		{
            gbeq = (PositionElement)htbl[key];
		}
        else if (htbl.Contains(StringTable5.Lookup(-844751025) + key))
		{
            gbeq = (PositionElement)htbl[StringTable5.Lookup(-844751025) + key];
		}
	}
}

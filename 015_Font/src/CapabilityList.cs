/*
 * A list of font table entries that reports whether any entry's runtime type equals a given type
 * exactly, so an entry of a subclass of that type does not count as a match.
 */
using System;
using System.Collections.Generic;

internal sealed class CapabilityList : List<FontTableEntry>
{
	public bool ContainsType(Type type)
	{
		foreach (FontTableEntry item in this)
		{
			if (item.GetType() == type)
			{
				return true;
			}
		}
		return false;
	}
}

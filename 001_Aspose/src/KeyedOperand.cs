/*
 * Abstract FlagOperand that also holds a required LookupKey; a null key throws
 * ArgumentNullException, and GetOwner returns the key.
 */
using System;

#pragma warning disable 1591 // remove XML header warning
internal abstract class KeyedOperand : FlagOperand
{
	private readonly LookupKey owner;

	internal KeyedOperand(bool c, LookupKey e)
		: base(c)
	{
		owner = e ?? throw new ArgumentNullException(StringTable.Get(-301849568));
	}

	public LookupKey GetOwner()
	{
		return owner;
	}
}
#pragma warning restore 1591 // restore XML header warning

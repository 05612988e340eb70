/*
 * Attribute carrying one string key, which is empty when constructed without arguments. It is
 * allowed at most once per target and is inherited.
 */
using System;
using System.Diagnostics;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
internal sealed class LookupKeyAttribute : Attribute
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly string Key;

	public LookupKeyAttribute()
	{
		Key = string.Empty;
	}

	public LookupKeyAttribute(string Description)
	{
		Key = Description;
	}
}

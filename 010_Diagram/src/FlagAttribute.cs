/*
 * Attribute carrying one boolean that is set once in the constructor; it can be applied at most
 * once to a constructor, method or property, and it is inherited.
 */
using System;
[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
internal sealed class FlagAttribute : Attribute
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public readonly bool Enabled;

	public FlagAttribute(bool enabled)
	{
		Enabled = enabled;
	}
}

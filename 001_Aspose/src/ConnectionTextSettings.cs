/*
 * Plain holder of a WebQueryFlag target, two strings and a string list, and ResolveResult returns
 * Target unchanged.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ConnectionTextSettings : DataSourceBase2
{
	internal WebQueryFlag Target;

	internal string Text;

	internal string AlternateText;

	internal List<string> Items;

	[SpecialName]
	internal override WebQueryFlag ResolveResult()
	{
		return Target;
	}
}

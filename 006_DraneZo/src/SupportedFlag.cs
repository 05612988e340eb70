/*
 * Marks a rule whose IsEmpty reports true on every call.
 */
using System.Runtime.CompilerServices;

internal sealed class SupportedFlag : RuleBase2
{
	[SpecialName]
	public override bool IsEmpty()
	{
		return true;
	}
}

/*
 * Returns true when the context target's version equals any of the versions given at construction,
 * and false when none do or the list is empty.
 */
using System;
internal sealed class AnyOfFilter : BoolExpression<ScopeContext2>
{
	private readonly VersionKind[] versions;

	public AnyOfFilter(params VersionKind[] versions)
	{
		this.versions = versions;
	}

	public override bool Evaluate222(ScopeContext2 context)
	{
		VersionKind[] array = versions;
		foreach (VersionKind version in array)
		{
			if (version.Equals((object)context.GetTarget().GetVersion()))
			{
				return true;
			}
		}
		return false;
	}
}

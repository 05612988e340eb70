/*
 * Marks a module, at most once and without inheritance, with an integer rank kept in a readonly
 * field.
 */
using System;

[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[ModuleAttribute]
internal sealed class ModuleRankAttribute : Attribute
{
	public readonly int rank;

	public ModuleRankAttribute(int rank)
	{
		this.rank = rank;
	}
}

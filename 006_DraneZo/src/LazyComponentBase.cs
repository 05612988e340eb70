/*
 * Supplies ten gbz components, obtained through a static fri wrapper around CreateComponents.
 * Validate always throws, naming the runtime type.
 */
using System;

[Serializable]
internal class LazyComponentBase : gbz
{
	private static fri<gbz[]> components = new fri<gbz[]>(CreateComponents);

	private static gbz[] CreateComponents()
	{
		return new gbz[]
		{
			new dpw(),
			new TypedItemSurrogate(),
			new sfg(),
			new agq(),
			new nrm(),
			new fxv(),
			new bmu(),
			new uzj(),
			new bmx(),
			new ydn()
		};
	}

	public override gbz[] GetComponents()
	{
		return components.btte();
	}

	public override bool Validate(IEvaluationContext context)
	{
		throw new Exception(StringTable.agcb(1671187344) + GetType()?.ToString());
	}
}

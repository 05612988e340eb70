/*
 * Produces a color value by creating a base value and passing it through a list of chained steps,
 * then through an optional extra step. The step list is created lazily on first access and can be
 * replaced wholesale. Subclasses supply creation and duplication, and can use CopyStepsTo to give
 * a duplicate its own copied steps.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class StepChainTransform : IPathSegments, IReceiver
{
	private List<IChainable2> steps;

	public abstract IPathSegments Duplicate();

	protected abstract ColorValue9 CreateTransform(DataSource A_0);

	public ColorValue9 Transform(DataSource A_0, IChainable2 A_1)
	{
		ColorValue9 val = CreateTransform(A_0);
		val = ApplySteps(val, A_1);
		return val;
	}

	public virtual void Receive(IPathSegments A_0)
	{
	}

	/// <summary>
	/// Each step receives the previous step's output. With steps s1 and s2 and an extra step e, the
	/// result is e(s2(s1(base))); with no steps and a null extra step, the base value is returned
	/// as is.
	/// </summary>
	private ColorValue9 ApplySteps(ColorValue9 A_0, IChainable2 A_1)
	{
		ColorValue9 val;
		foreach (IChainable2 item in GetSteps())
		{
			val = item.Chain(A_0);
			A_0 = val;
		}
		if (A_1 != null)
		{
			A_0 = A_1.Chain(A_0);
		}
		return A_0;
	}

	protected void CopyStepsTo(StepChainTransform A_0)
	{
		List<IChainable2> list = new List<IChainable2>(GetSteps().Count);
		// The foreach casts every step to ColorFilterBase, so any step of another type throws
		// InvalidCastException here.
		foreach (ColorFilterBase item in GetSteps())
		{
			list.Add(item.GetTag());
		}
		// The target gets a new list of copies, so later changes to either list do not affect the
		// other.
		A_0.SetSteps(list);
	}

	[SpecialName]
	public List<IChainable2> GetSteps()
	{
		if (steps == null)
		{
			steps = new List<IChainable2>();
		}
		return steps;
	}

	[SpecialName]
	public void SetSteps(List<IChainable2> A_0)
	{
		steps = A_0;
	}
}

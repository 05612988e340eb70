/*
 * Runs a list of named steps as a chain of PixelBlendOperation passes, and after the first pass
 * each pass takes the previous pass's result as its first input.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class ChainedStepRunner : ImageFilterBase
{
	private List<string> steps;

	internal ChainedStepRunner(string name, List<string> steps, bool flag) : base(name, flag)
	{
		this.steps = steps;
	}

	internal override void ExecuteSteps(RenderContext6 context, Dimensions2 source, Dimensions2 target, CancellationToken cancellationToken)
	{
		// An empty step list throws here, and a single step runs no pass at all.
		string current = steps[0];
		for (int i = 1; i < steps.Count; i++)
		{
			new PixelBlendOperation(current, steps[i], cubm(), new axf(), cubl()).ExecuteSteps(context, source, target, cancellationToken);
			current = cubm();
		}
	}
}

/*
 * A Pager whose cost favours splitting the elements into targetParts pieces of about equal length.
 * ComputeCost measures how far the length before the candidate element lies from the average part
 * length and weights one direction of that gap more. It then adds the average length left for each
 * remaining part, and gives the maximum cost to a state that already holds targetParts parts.
 */
using System;

internal sealed class CostPenaltyFunction : Pager
{
	private int targetParts;
	private int totalLength;
	private int averageLength;
	public CostPenaltyFunction(ITreeNode root, LineCursor cursor, IPixelWriter writer, int start, int end, IntVector3 origin, IntVector3 size, bool flag, int parts)
		: base(root, cursor, writer, start, end, origin, size, flag, false, false)
	{
		targetParts = parts;
		berz = true;
	}

	protected override double ComputeCost(dwt.dwv state, ElementBase2 element, int index, double cost)
	{
		double result = base.ComputeCost(state, element, index, cost);
		int remainingParts = targetParts - state.beug;
		int position = berw.IndexOf(element);
		// The total and average lengths are computed on the first call and cached; while the total
		// is zero they are recomputed on every call.
		if (totalLength == 0)
		{
			totalLength = SegmentHelper.cnhz(berw, state.beuf, berw.Count - 1);
			averageLength = totalLength / targetParts;
		}
		int lengthBefore = SegmentHelper.cnhz(berw, state.beuf, position - 1);
		int lengthAfter = SegmentHelper.cnhz(berw, position - 1, berw.Count - 1);
		int averageRemaining = 0;
		if (remainingParts > 0)
		{
			averageRemaining = lengthAfter / remainingParts;
		}
		// For example, an average of 5000 and 3000 before the candidate gives a deviation of 2.0.
		// With more than two target parts a positive deviation, meaning a piece that is too short,
		// becomes 2.4; with two or fewer parts only a negative deviation, meaning a piece that is
		// too long, is scaled.
		float deviation = (float)(averageLength - lengthBefore) / 1000f;
		float absDeviation = Math.Abs(deviation);
		result = absDeviation;
		if (targetParts > 2)
		{
			if ((double)deviation > 0.0)
			{
				result *= 1.2f;
			}
		}
		else if ((double)deviation < 0.0)
		{
			result *= 1.2f;
		}
		result += (float)averageRemaining / 1000f;
		// A state that has already reached targetParts gets double.MaxValue as its cost.
		if (state.beug >= targetParts)
		{
			result = double.MaxValue;
		}
		return result;
	}
}

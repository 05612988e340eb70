/*
 * Chooses loop-filter strengths for the encoder's four segments. When the encoder state supplies a
 * stats table, EvaluateBlock runs per macroblock: it filters a scratch copy of the reconstruction
 * at candidate levels around the segment's current strength and adds SSIM against the source into
 * per-segment, per-level bins. Optimize then gives each segment its best-scoring level, and
 * ClearCosts resets the bins. Without stats, Optimize derives levels from a sharpness table and an
 * edge-based delta, and sets the header level to the largest.
 */
using System;

internal sealed class FilterOptimizer
{
	private readonly EncoderContext context;

	/// <summary>
	/// Four rows, one per segment, of 64 bins indexed by filter level; each bin sums SSIM over
	/// evaluated blocks, and bin 0 holds the unfiltered score. A null table selects the
	/// table-lookup path in Optimize.
	/// </summary>
	private readonly double[][] stats;

	public FilterOptimizer(EncoderContext encoder)
	{
		context = encoder;
		stats = encoder.GetState().GetFilterStats();
	}

	public void Optimize()
	{
		if (stats != null)
		{
			for (int i = 0; i < 4; i++)
			{
				int bestLevel = 0;
				// Level 0 starts with a 0.001% bonus, so a nonzero level wins only if its summed
				// SSIM beats the unfiltered sum by more than that margin.
				double bestValue = 1.00001 * stats[i][0];
				for (int j = 1; j < 64; j++)
				{
					double value = stats[i][j];
					// Replaces the best only when the value is larger, so on a tie the lower level
					// is kept.
					if (!(value <= bestValue))
					{
						bestValue = value;
						bestLevel = j;
					}
				}
				context.GetState().GetSegments()[i].SetFilterStrength(bestLevel);
			}
		}
		else
		{
			// On this path nothing changes when filtering is off globally.
			if (context.GetState().GetFilterStrength() <= 0)
			{
				return;
			}
			int maxLevel = 0;
			for (int k = 0; k < 4; k++)
			{
				BlockState segment = context.GetState().GetSegments()[k];
				// Scales the segment's max edge by the second Y2 coefficient and divides by 8. For
				// example, 20 × 40 = 800, and 800 >> 3 = 100, which LookupCost caps to 63.
				int delta = segment.GetMaxEdge() * segment.GetY2Matrix().GetCoefficients()[1] >> 3;
				int level = LookupCost(context.GetState().GetFilterHeader().GetSharpness(), delta);
				// Strength is only raised here, never lowered.
				if (level > segment.GetFilterStrength())
				{
					segment.SetFilterStrength(level);
				}
				if (maxLevel < segment.GetFilterStrength())
				{
					maxLevel = segment.GetFilterStrength();
				}
			}
			// The header level becomes the largest strength across the four segments.
			context.GetState().GetFilterHeader().SetLevel((byte)maxLevel);
		}
	}

	/// <summary>
	/// Reads the sharpness row at delta, capping delta at 63.
	/// </summary>
	public static int LookupCost(int sharpness, int delta)
	{
		int position = ((delta < 64) ? delta : 63);
		return CodeTables.Table47[sharpness][position];
	}

	/// <summary>
	/// Zeroes all 4×64 bins; does nothing when there is no stats table.
	/// </summary>
	public void ClearCosts()
	{
		if (stats == null)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 64; j++)
			{
				stats[i][j] = 0.0;
			}
		}
	}

	public void EvaluateBlock()
	{
		MacroblockInfo macroblock = context.GetState().GetMacroblocks()[context.GetMacroblockIndex()];
		int segmentIndex = macroblock.GetSegment();
		int baseLevel = context.GetState().GetSegments()[segmentIndex].GetFilterStrength();
		int deltaMin = -context.GetState().GetSegments()[segmentIndex].GetQuantizer();
		int deltaMax = context.GetState().GetSegments()[segmentIndex].GetQuantizer();
		// Offsets span ±quantizer. A span of 4 or more steps by 4: quantizer 5 tries −5, −1 and 3.
		// Otherwise every offset is tried: quantizer 1 tries −1, 0 and 1.
		int step = ((deltaMax - deltaMin >= 4) ? 4 : 1);
		// Skipped blocks of type 1 add nothing to the bins.
		if (stats == null || (macroblock.GetBlockType() == 1 && macroblock.IsSkipped()))
		{
			return;
		}
		// Bin 0 gets the SSIM of the unfiltered reconstruction for every evaluated block, which is
		// the baseline Optimize compares against.
		stats[segmentIndex][0] += ComputeSsim(context.GetBuffer(), context.GetInputOffset(), context.GetBuffer(), context.GetOutputOffset());
		for (int i = deltaMin; i <= deltaMax; i += step)
		{
			int level = baseLevel + i;
			// Candidates outside 1..63 are dropped, not clamped.
			if (level > 0 && level < 64)
			{
				ApplyFilter(level);
				stats[segmentIndex][level] += ComputeSsim(context.GetBuffer(), context.GetInputOffset(), context.GetBuffer(), context.GetFilteredOffset());
			}
		}
	}

	private void ApplyFilter(int level)
	{
		int interiorLevel = context.GetState().GetInteriorLevel(level);
		// Combines the outer level and the interior level. For example, level 20 with interior 10
		// gives a limit of 50.
		int limit = 2 * level + interiorLevel;
		int lumaOffset = context.GetFilteredOffset();
		// Filtering works on a scratch copy, so the reconstruction at the output offset stays
		// intact between candidates. The 512 bytes are 16 rows of the 32-byte stride, with luma at
		// column 0, U at column 16 and V at column 24.
		Array.Copy(context.GetBuffer(), context.GetOutputOffset(), context.GetBuffer(), lumaOffset, 512);
		// The simple filter touches only luma and uses the context stride instead of the fixed 32.
		if (context.GetState().GetFilterHeader().IsSimple())
		{
			PredictionFilter.SimpleHorizontalInner16(context.GetBuffer(), lumaOffset, context.GetStride(), limit);
			PredictionFilter.SimpleVerticalInner16(context.GetBuffer(), lumaOffset, context.GetStride(), limit);
			return;
		}
		// 0 below level 15, 1 from level 15, 2 from level 40.
		int threshold = ((level >= 40) ? 2 : ((level >= 15) ? 1 : 0));
		int uOffset = context.GetFilteredOffset() + 16;
		int vOffset = context.GetFilteredOffset() + 24;
		PredictionFilter.HorizontalInner16(context.GetBuffer(), lumaOffset, 32, limit, interiorLevel, threshold);
		PredictionFilter.HorizontalInner8(context.GetBuffer(), context.GetBuffer(), uOffset, vOffset, 32, limit, interiorLevel, threshold);
		PredictionFilter.VerticalInner16(context.GetBuffer(), lumaOffset, 32, limit, interiorLevel, threshold);
		PredictionFilter.VerticalInner8(context.GetBuffer(), context.GetBuffer(), uOffset, vOffset, 32, limit, interiorLevel, threshold);
	}

	private double ComputeSsim(byte[] source, int sourceOffset, byte[] target, int targetOffset)
	{
		AffineMatrix sums = default(AffineMatrix);
		// Luma windows are centred on positions 3..12 of the 16×16 block and chroma windows on
		// 1..6 of each 8×8 plane. All of them feed one accumulator, so a single SSIM covers all
		// three planes.
		for (int i = 3; i < 13; i++)
		{
			for (int j = 3; j < 13; j++)
			{
				AccumulateStats(source, sourceOffset, 32, target, targetOffset, 32, i, j, 16, 16, ref sums);
			}
		}
		for (int k = 1; k < 7; k++)
		{
			for (int l = 1; l < 7; l++)
			{
				AccumulateStats(source, sourceOffset + 16, 32, target, targetOffset + 16, 32, k, l, 8, 8, ref sums);
				AccumulateStats(source, sourceOffset + 24, 32, target, targetOffset + 24, 32, k, l, 8, 8, ref sums);
			}
		}
		return GetSsim(sums);
	}

	private void AccumulateStats(byte[] first, int firstOffset, int firstStride, byte[] second, int secondOffset, int secondStride, int x, int y, int width, int height, ref AffineMatrix sums)
	{
		// The window reaches 3 pixels each way (7×7) and is clipped at block edges. For example,
		// centre 1 in an 8-high plane spans rows 0..4. x selects columns and y selects rows.
		int top = ((y - 3 >= 0) ? (y - 3) : 0);
		int bottom = ((y + 3 <= height - 1) ? (y + 3) : (height - 1));
		int left = ((x - 3 >= 0) ? (x - 3) : 0);
		int right = ((x + 3 <= width - 1) ? (x + 3) : (width - 1));
		firstOffset += top * firstStride;
		secondOffset += top * secondStride;
		for (int i = top; i <= bottom; i++)
		{
			for (int j = left; j <= right; j++)
			{
				int firstValue = first[firstOffset + j];
				int secondValue = second[secondOffset + j];
				sums.A++;
				sums.B += firstValue;
				sums.C += secondValue;
				sums.D += firstValue * firstValue;
				sums.E += firstValue * secondValue;
				sums.F += secondValue * secondValue;
			}
			firstOffset += firstStride;
			secondOffset += secondStride;
		}
	}

	private double GetSsim(AffineMatrix sums)
	{
		// The sums are unnormalized, so every mean and variance term is scaled by count squared
		// (A·A). Scaling c1 and c2 the same way keeps the ratio equal to SSIM on normalized
		// values.
		double firstSquared = sums.B * sums.B;
		double secondSquared = sums.C * sums.C;
		double product = sums.B * sums.C;
		double countSquared = sums.A * sums.A;
		double firstVariance = sums.D * sums.A - firstSquared;
		double secondVariance = sums.F * sums.A - secondSquared;
		double covariance = sums.E * sums.A - product;
		// Variances are floored at zero before use.
		if (firstVariance < 0.0)
		{
			firstVariance = 0.0;
		}
		if (secondVariance < 0.0)
		{
			secondVariance = 0.0;
		}
		// 6.5025 and 58.5225 equal (0.01·255)² and (0.03·255)², the usual SSIM stabilizers for
		// 8-bit samples.
		double c1 = 6.5025 * countSquared;
		double c2 = 58.5225 * countSquared;
		double numerator = (2.0 * product + c1) * (2.0 * covariance + c2);
		double denominator = (firstSquared + secondSquared + c1) * (firstVariance + secondVariance + c2);
		// The denominator can only be zero when no samples were counted; that case returns a tiny
		// positive score instead of dividing.
		if (denominator == 0.0)
		{
			return 1E-11;
		}
		return numerator / denominator;
	}
}

/*
 * Implements a stitching function: inner knots split the input domain into consecutive intervals,
 * and each interval selects one sub-function. The segments, inner knots and slopes are read lazily
 * from the host object's arrays and cached in fields on first use. Both Scale overloads rebuild
 * the full bounds array from the domain ends and the knots, then find the interval that holds the
 * input. They remap the input with that interval's pair of slope values and evaluate the matching
 * sub-function.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class PiecewiseFunction2 : RangedCurve
{
	private double[] innerKnots;

	private double[] slopes;

	private IVector[] segments;

	public PiecewiseFunction2(IFlowNode node)
		: base(node)
	{
		// The domain must hold exactly two values. When there is more than one sub-function, the
		// first inner knot must not lie below the lower end of the domain.
		double[] domain = GetValues();
		if (domain.Length != 2)
		{
			throw new ArgumentException(StringTable5.Lookup(-844116760));
		}
		int count = node.__n60ce7a6f460d0f6727ed136b().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033670)).__n11a3872c28fcfe6b207b95d2().Count();
		double lower = domain[0];
		if (count > 1)
		{
			double firstKnot = GetInnerKnots()[0];
			if (lower > firstKnot)
			{
				throw new ArgumentException(StringTable5.Lookup(-844116693));
			}
		}
	}

	public IVector[] GetSegments()
	{
		if (segments == null)
		{
			IItemList3 functions = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033670)).__n11a3872c28fcfe6b207b95d2();
			segments = new IVector[functions.Count()];
			for (int i = 0; i < functions.Count(); i++)
			{
				IFlowNode reference = functions[i].__nbad25f458777881a9093bb20();
				// An entry whose first accessor yields a non-null node is built from that node;
				// any other entry is built from its direct value.
				segments[i] = ((reference != null) ? PdfObjectFactory.fqbs(reference) : PdfObjectFactory.fqbs(functions[i].__n60ce7a6f460d0f6727ed136b()));
			}
		}
		return segments;
	}

	public double[] GetInnerKnots()
	{
		// When the host lacks this array the field stays null, and the check runs again on each
		// call.
		if (innerKnots == null && GetHost().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845033526)))
		{
			IItemList3 items = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033526)).__n11a3872c28fcfe6b207b95d2();
			innerKnots = new double[items.Count()];
			int position = 0;
			foreach (PdfObject item in items)
			{
				innerKnots[position++] = item.__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4();
			}
		}
		return innerKnots;
	}

	public double[] GetSlopes()
	{
		if (slopes == null && GetHost().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845033673)))
		{
			IItemList3 items = GetHost().__n9c6a5aa9bc2bd7d9df971a27(StringTable5.Lookup(-845033673)).__n11a3872c28fcfe6b207b95d2();
			slopes = new double[items.Count()];
			int position = 0;
			foreach (PdfObject item in items)
			{
				slopes[position++] = item.__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4();
			}
		}
		return slopes;
	}

	[SpecialName]
	public override FunctionKind2 __n42eedf40d67b2168d7015fc7()
	{
		return FunctionKind2.Stitching;
	}

	public override double[] Scale(double[] inputs)
	{
		// For example, domain [0,1] with knots [0.3,0.7] gives bounds [0,0.3,0.7,1]. An input of
		// 0.5 passes index 0 because it is not below 0.3, and stops at index 1 because it is below
		// 0.7. It is then remapped from [0.3,0.7] using slopes[2] and slopes[3] and passed to the
		// second sub-function.
		int boundsCount = GetValues().Length + GetInnerKnots().Length;
		double[] bounds = new double[boundsCount];
		bounds[0] = GetValues()[0];
		for (int i = 0; i < GetInnerKnots().Length; i++)
		{
			bounds[i + 1] = GetInnerKnots()[i];
		}
		bounds[boundsCount - 1] = GetValues()[1];
		List<double> list = new List<double>();
		// Each input is evaluated on its own and every output of the chosen sub-function is
		// appended, so the result length is the sum of those output counts.
		foreach (double input in inputs)
		{
			double value = input;
			int index;
			// The search never passes the last segment. Inputs at or above the last inner knot,
			// including any beyond the upper end of the domain, use the last interval, and inputs
			// below the first knot use the first.
			for (index = 0; index < GetSegments().Length - 1 && !(value < bounds[index + 1]); index++)
			{
			}
			IVector segment = GetSegments()[index];
			value = RangedCurve.Interpolate(value, bounds[index], bounds[index + 1], GetSlopes()[2 * index], GetSlopes()[2 * index + 1]);
			list.AddRange(segment.Scale(new double[1] { value }));
		}
		return list.ToArray();
	}

	/// <summary>
	/// Uses the same bounds construction, interval search and remapping as the array overload, for
	/// one input and one output.
	/// </summary>
	public override double Scale(double input)
	{
		int boundsCount = GetValues().Length + GetInnerKnots().Length;
		double[] bounds = new double[boundsCount];
		bounds[0] = GetValues()[0];
		for (int i = 0; i < GetInnerKnots().Length; i++)
		{
			bounds[i + 1] = GetInnerKnots()[i];
		}
		bounds[boundsCount - 1] = GetValues()[1];
		int index;
		for (index = 0; index < GetSegments().Length - 1 && !(input < bounds[index + 1]); index++)
		{
		}
		IVector segment = GetSegments()[index];
		input = RangedCurve.Interpolate(input, bounds[index], bounds[index + 1], GetSlopes()[2 * index], GetSlopes()[2 * index + 1]);
		return segment.Scale(input);
	}
}

/*
 * Finds the x at which c0 + c1/x + c2/x² + … over values[start..end) is zero, and reports x - 1.
 * Evaluate and EvaluateDerivative give that sum and its derivative to the base RootFinder, and
 * AcceptCandidate limits x to (0, 100000). SolveSeries first checks for mixed signs and then calls
 * FindRoot from a series of starting points. It returns the first success, or any candidate found,
 * and otherwise an error value.
 */
using System;
internal sealed class SeriesRootFinder : RootFinder
{
	private readonly double[] coefficients;

	private readonly int startIndex;

	private readonly int endIndex;

	public SeriesRootFinder(double[] values, int start, int end)
	{
		coefficients = values;
		startIndex = start;
		endIndex = end;
	}

	protected override bool TryAcceptRoot(double x, double tolerance)
	{
		if (AcceptCandidate(x))
		{
			return Math.Abs(Evaluate(x)) < tolerance;
		}
		return false;
	}

	protected override bool TryRefineRoot(double x, double tolerance)
	{
		if (AcceptCandidate(x))
		{
			return Math.Abs(Evaluate(x)) < tolerance;
		}
		return false;
	}

	protected override bool AcceptCandidate(double x)
	{
		// In terms of x - 1, only results above -1 and below 99999 are accepted.
		if (x > 0.0)
		{
			return x < 100000.0;
		}
		return false;
	}

	public override double EvaluateDerivative(double x)
	{
		double sum = 0.0;
		double power = x * x;
		for (int i = startIndex + 1; i < endIndex; i++)
		{
			sum -= (double)(i - startIndex) * coefficients[i] / power;
			power *= x;
		}
		return sum;
	}

	public override double Evaluate(double x)
	{
		double sum = coefficients[startIndex];
		double power = x;
		for (int i = startIndex + 1; i < endIndex; i++)
		{
			sum += coefficients[i] / power;
			power *= x;
		}
		return sum;
	}

	public override bool FindRoot(double guess, double tolerance, int maxIterations)
	{
		bool hadCandidate;
		double root;
		double step;
		if (HasCandidate)
		{
			hadCandidate = true;
			root = CandidateRoot;
			step = PreviousStep;
		}
		else
		{
			hadCandidate = false;
			root = 0.0;
			step = 1.0;
		}
		if (base.FindRoot(guess, tolerance, maxIterations))
		{
			// After a hit, the span from 0 to the found x - 1 is split into ten steps, and roots
			// are retried nearer zero rate. The smallest hit in that scan wins; with no hit, the
			// root first found is kept.
			double found = CandidateRoot;
			step = (CandidateRoot - 1.0) / 10.0;
			root = step;
			for (int i = 0; i < 10; i++)
			{
				if (base.FindRoot(root + 1.0, tolerance, maxIterations))
				{
					return true;
				}
				root += step;
			}
			CandidateRoot = found;
			return true;
		}
		// After a failed search, an earlier candidate and its step are restored only when
		// PreviousStep is now at least the saved step.
		if (hadCandidate && PreviousStep >= step)
		{
			PreviousStep = step;
			CandidateRoot = root;
		}
		return false;
	}

	internal static FormulaValue2 SolveSeries(double[] values, int start, int end, double guess)
	{
		bool hasPositive = false;
		double sum = 0.0;
		double negativeSum = 0.0;
		for (int i = start; i < end; i++)
		{
			double value = values[i];
			sum += value;
			if (value < 0.0)
			{
				negativeSum -= value;
			}
			else if (!hasPositive && value > 0.0)
			{
				hasPositive = true;
			}
		}
		// A series without both a positive and a negative value gets the error value without any
		// search.
		if (!hasPositive || !(negativeSum > 0.0))
		{
			return ErrorValue.agsa;
		}
		// A sum this near zero means the series already vanishes at x = 1, so aiug is returned
		// without a search.
		if (Math.Abs(sum) <= 1E-07)
		{
			return NumberValue.aiug;
		}
		SeriesRootFinder finder = new SeriesRootFinder(values, start, end);
		if (finder.FindRoot(guess + 1.0, 1E-07, 60))
		{
			return new NumberValue(finder.CandidateRoot - 1.0);
		}
		// At least two values exist here, so the divisor is at least 1. For {-100, 60, 60}, with a
		// sum of 20 and negatives totalling 100, this gives 20 / 100 / 2 = 0.1.
		sum = sum / negativeSum / (double)(end - start - 1);
		if (finder.FindRoot(sum + 1.0, 1E-07, 60))
		{
			return new NumberValue(finder.CandidateRoot - 1.0);
		}
		double step;
		// When the sum is negative, a guess below -0.1 (after a non-negative guess is replaced by
		// the sum) gives step -0.1 - guess/10, so -0.5 gives -0.05. When the sum is non-negative,
		// a guess of 0 or less is replaced by the sum, which also becomes the step.
		if (sum < 0.0)
		{
			if (guess >= 0.0)
			{
				guess = sum;
				step = ((guess < -0.1) ? (-0.1 - guess / 10.0) : sum);
			}
			else
			{
				step = ((guess < -0.1) ? (-0.1 - guess / 10.0) : guess);
			}
		}
		else if (guess <= 0.0)
		{
			step = sum;
			guess = sum;
		}
		else
		{
			step = guess;
		}
		// Ten tries at guess/1024, guess/512, and so on up to guess/2.
		double rate = guess / 1024.0;
		for (int j = 0; j < 10; j++)
		{
			if (finder.FindRoot(rate + 1.0, 1E-07, 60))
			{
				return new NumberValue(finder.CandidateRoot - 1.0);
			}
			rate *= 2.0;
		}
		// Then ten evenly spaced tries at guess/1024 plus one to ten steps.
		rate = guess / 1024.0;
		for (int k = 0; k < 10; k++)
		{
			rate += step;
			if (finder.FindRoot(rate + 1.0, 1E-07, 60))
			{
				return new NumberValue(finder.CandidateRoot - 1.0);
			}
		}
		if (finder.HasCandidate)
		{
			return new NumberValue(finder.CandidateRoot - 1.0);
		}
		// With a positive step the searches are repeated on the other side of zero, starting from
		// -guess and moving downward.
		if (step > 0.0)
		{
			if (finder.FindRoot(1.0 - guess, 1E-07, 60))
			{
				return new NumberValue(finder.CandidateRoot - 1.0);
			}
			rate = -guess / 1024.0;
			for (int l = 0; l < 10; l++)
			{
				if (finder.FindRoot(rate + 1.0, 1E-07, 60))
				{
					return new NumberValue(finder.CandidateRoot - 1.0);
				}
				rate *= 2.0;
			}
			rate = -guess / 1024.0;
			for (int m = 0; m < 10; m++)
			{
				rate -= step;
				if (finder.FindRoot(rate + 1.0, 1E-07, 60))
				{
					return new NumberValue(finder.CandidateRoot - 1.0);
				}
			}
			if (finder.HasCandidate)
			{
				return new NumberValue(finder.CandidateRoot - 1.0);
			}
		}
		return ErrorValue.agsa;
	}
}

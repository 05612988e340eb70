/*
 * Base for one-variable numeric solvers: a subclass overrides whichever Evaluate overload a method
 * calls, and each default returns 0 or does nothing. The scanning, Newton, bisection,
 * Steffensen-style, continued-fraction and secant routines all store their answer in result, which
 * GetResult reads back. RefineRoots chains FindRoots2 with SolveSecant.
 */
using System;

internal abstract class NumericSolver
{
	protected double result;

	public NumericSolver()
	{
	}

	public double GetResult()
	{
		return result;
	}

	protected virtual double Evaluate(double x)
	{
		return 0.0;
	}

	protected virtual double Evaluate(double[] x)
	{
		return 0.0;
	}

	protected virtual void Evaluate(double x, double[] values)
	{
	}

	protected virtual double Evaluate(double x, double y)
	{
		return 0.0;
	}

	protected virtual double Evaluate(double[] x, double[] values)
	{
		return 0.0;
	}

	protected virtual void ComputeGradient(double[] x, double[] gradient)
	{
	}

	/// <summary>
	/// Walks from start to end in steps. A value within tolerance of zero counts as a root, and the
	/// walk jumps half a step past it; a sign change between x and x+step is bisected. roots must
	/// hold maxRoots entries. Example: f(x)=x-1.5, start 0, step 1: at x=1 the next value has the
	/// other sign, the first midpoint 1.5 gives zero, so roots[0]=1.5 and scanning resumes at 2.0.
	/// </summary>
	public int FindRoots(int maxRoots, double[] roots, double start, double end, double step, double tolerance)
	{
		int count = 0;
		double x = start;
		double fx = Evaluate(x);
		while (x <= end + step / 2.0 && count != maxRoots)
		{
			if (Math.Abs(fx) < tolerance)
			{
				count++;
				roots[count - 1] = x;
				x += step / 2.0;
				fx = Evaluate(x);
				continue;
			}
			double next = x + step;
			double fnext = Evaluate(next);
			if (Math.Abs(fnext) < tolerance)
			{
				count++;
				roots[count - 1] = next;
				x = next + step / 2.0;
				fx = Evaluate(x);
			}
			else
			{
				if (fx * fnext > 0.0)
				{
					fx = fnext;
					x = next;
					continue;
				}
				int found = 0;
				while (found == 0)
				{
					if (Math.Abs(next - x) < tolerance)
					{
						count++;
						roots[count - 1] = (next + x) / 2.0;
						x = next + step / 2.0;
						fx = Evaluate(x);
						found = 1;
						continue;
					}
					double mid = (next + x) / 2.0;
					double fmid = Evaluate(mid);
					if (Math.Abs(fmid) < tolerance)
					{
						roots[count] = mid;
						count++;
						found = 1;
						x = mid + step / 2.0;
						fx = Evaluate(x);
					}
					else if (fx * fmid < 0.0)
					{
						next = mid;
						fnext = fmid;
					}
					else
					{
						x = mid;
						fx = fmid;
					}
				}
			}
		}
		return count;
	}

	/// <summary>
	/// The step current − values[0]/values[1] reads values[0] as the function value and values[1]
	/// as its slope. A zero slope becomes double.Epsilon, and a non-positive next is clamped to
	/// 0.1. The error is the larger of the step size and |f|. The method always returns true, and
	/// with maxIterations 0 the result is 0.
	/// </summary>
	public bool SolveNewton(double initial, int maxIterations, double tolerance)
	{
		double next = 0.0;
		double[] values = new double[2];
		int remaining = maxIterations;
		double current = initial;
		Evaluate(current, values);
		double error = tolerance + 1.0;
		while (error >= tolerance && remaining != 0)
		{
			if (values[1] == 0.0)
			{
				values[1] = double.Epsilon;
			}
			next = current - values[0] / values[1];
			if (next <= 0.0)
			{
				next = Math.Abs(0.1);
			}
			Evaluate(next, values);
			error = Math.Abs(next - current);
			double residual = Math.Abs(values[0]);
			if (residual > error)
			{
				error = residual;
			}
			current = next;
			remaining--;
		}
		result = next;
		return true;
	}

	public bool SolveBisection(double guess, double target, double low, double high)
	{
		// While both ends lie above target, the window slides right by its width; while both lie
		// below, it slides left with low floored at 0. The bisection then treats Evaluate as
		// decreasing. All three loops share 300 iterations, and false means that budget ran out.
		double step = high - low;
		double precision = 1E-11;
		int maxIterations = 300;
		int iterations = 0;
		while (Evaluate(low) > target && Evaluate(high) > target && iterations < maxIterations)
		{
			low = high;
			high += step;
			iterations++;
		}
		while (Evaluate(low) < target && Evaluate(high) < target && iterations < maxIterations)
		{
			high = low;
			low -= step;
			iterations++;
			if (low < 0.0)
			{
				low = 0.0;
			}
		}
		while (Math.Abs(low - high) > step * precision && iterations < maxIterations)
		{
			guess = (low + high) / 2.0;
			if (Evaluate(guess) > target)
			{
				low = guess;
			}
			else
			{
				high = guess;
			}
			iterations++;
		}
		result = guess;
		return iterations != maxIterations;
	}

	public bool SolveSteffensen(double initial, int maxIterations, double tolerance)
	{
		int iterations = 0;
		double current = initial;
		bool converged = false;
		while (!converged && iterations != maxIterations)
		{
			iterations++;
			// Evaluate acts as a fixed-point map here: the loop stops when g(x) and g(g(x)) agree
			// within tolerance, and otherwise it extrapolates from x, g(x) and g(g(x)).
			double first = Evaluate(current);
			double second = Evaluate(first);
			if (Math.Abs(first - second) < tolerance)
			{
				current = second;
				converged = true;
			}
			else
			{
				current = second - (second - first) * (second - first) / (second - 2.0 * first + current);
			}
		}
		result = current;
		return converged;
	}

	public bool SolveEpsilon(double initial, double tolerance)
	{
		int lastRound = 0;
		bool converged = false;
		double[] differences = new double[10];
		double[] values = new double[10];
		int rounds = 10;
		double huge = 1E+35;
		double start = initial;
		double estimate = 0.0;
		while (rounds != 0)
		{
			rounds--;
			int i = 0;
			lastRound = rounds;
			// Each round samples start, start+0.1 and start+0.2, then feeds back its own estimate
			// for up to five more points. It builds inverse differences of x over f and evaluates
			// the continued fraction at f=0. Divisors too small to change 1 when added to it
			// become 1E+35, and a sample with |f| < tolerance ends all rounds.
			while (i <= 7)
			{
				double point;
				if (i <= 2)
				{
					point = start + 0.1 * (double)i;
				}
				else
				{
					point = estimate;
				}
				values[i] = Evaluate(point);
				estimate = point;
				if (i == 0)
				{
					differences[0] = point;
				}
				else
				{
					bool degenerate = false;
					for (int j = 0; !degenerate && j <= i - 1; j++)
					{
						if (Math.Abs(estimate - differences[j]) + 1.0 == 1.0)
						{
							degenerate = true;
						}
						else
						{
							estimate = (values[i] - values[j]) / (estimate - differences[j]);
						}
					}
					differences[i] = estimate;
					if (degenerate)
					{
						differences[i] = huge;
					}
					estimate = 0.0;
					for (int k = i - 1; k >= 0; k--)
					{
						if (Math.Abs(differences[k + 1] + estimate) + 1.0 == 1.0)
						{
							estimate = huge;
						}
						else
						{
							estimate = -values[k] / (differences[k + 1] + estimate);
						}
					}
					estimate += differences[0];
				}
				if (Math.Abs(values[i]) >= tolerance)
				{
					i++;
				}
				else
				{
					i = 10;
					rounds = 0;
					converged = true;
				}
			}
			start = estimate;
		}
		result = estimate;
		return converged;
	}

	public double SolveSecant(double fallback, double start, double end, int maxIterations, double tolerance)
	{
		double previous = start;
		double current = end;
		for (int i = 0; i < maxIterations; i++)
		{
			// Evaluate(current) is called twice per step. Example: f(x)=x-2, start 0, end 1 gives
			// next=2; then next stays 2, so 2 is returned. NaN or equal points return previous,
			// and running out of iterations returns fallback.
			double next = current - Evaluate(current) * (current - previous) / (Evaluate(current) - Evaluate(previous));
			if (double.IsNaN(next) || current == previous)
			{
				fallback = previous;
				return fallback;
			}
			if (Math.Abs(next - current) < tolerance)
			{
				fallback = current;
				return fallback;
			}
			previous = current;
			current = next;
		}
		return fallback;
	}

	public int FindRoots2(int maxRoots, double[] roots, double start, double end, double step, double tolerance)
	{
		int count = 0;
		double x = start;
		double fx = Evaluate(x);
		while (x <= end + step / 2.0 && count != maxRoots)
		{
			if (Math.Abs(fx) < tolerance)
			{
				count++;
				roots[count - 1] = x;
				x += step / 2.0;
				fx = Evaluate(x);
				continue;
			}
			double next = x + step;
			double fnext = Evaluate(next);
			if (Math.Abs(fnext) < tolerance)
			{
				count++;
				roots[count - 1] = next;
				x = next + step / 2.0;
				fx = Evaluate(x);
			}
			else
			{
				if (fx * fnext > 0.0)
				{
					fx = fnext;
					x = next;
					continue;
				}
				int found = 0;
				while (found == 0)
				{
					// Unlike FindRoots, a bracket narrower than 2.0 is accepted at once, so with a
					// step below 2 every sign change yields the midpoint of its step without
					// bisecting.
					if (Math.Abs(next - x) < 2.0)
					{
						count++;
						roots[count - 1] = (next + x) / 2.0;
						x = next + step / 2.0;
						fx = Evaluate(x);
						found = 1;
						continue;
					}
					double mid = (next + x) / 2.0;
					double fmid = Evaluate(mid);
					if (Math.Abs(fmid) < tolerance)
					{
						roots[count] = mid;
						count++;
						found = 1;
						x = mid + step / 2.0;
						fx = Evaluate(x);
					}
					else if (fx * fmid < 0.0)
					{
						next = mid;
						fnext = fmid;
					}
					else
					{
						x = mid;
						fx = fmid;
					}
				}
			}
		}
		return count;
	}

	public bool RefineRoots(int count, double[] roots, double start, double end, double step, double tolerance)
	{
		// Roots are seeded with a 1E-20 tolerance, so only near-exact zeros count as direct hits.
		// Each of the first count entries is then refined by SolveSecant within ±0.5, clamped to
		// [start, end].
		if (FindRoots2(count, roots, start, end, step, 1E-20) == 0)
		{
			return false;
		}
		for (int i = 0; i < count; i++)
		{
			double low = roots[i] - 0.5;
			double high = roots[i] + 0.5;
			if (low < start)
			{
				low = start;
			}
			if (high > end)
			{
				high = end;
			}
			roots[i] = SolveSecant(roots[i], low, high, 100, tolerance);
		}
		return true;
	}
}

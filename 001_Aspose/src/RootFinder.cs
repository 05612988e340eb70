/// <summary>
/// Newton-style root search: FindRoot first lets TryAcceptRoot take the starting guess, then
/// repeats x - f(x)/f'(x) while tracking the relative change of each step. A first step within
/// tolerance marks convergence and records the candidate. Later steps stop once the change stops
/// shrinking, or shrinks by less than one percent, and hand the candidate to TryRefineRoot. A zero
/// derivative ends the search. More than ten consecutive growing steps before convergence return
/// false.
/// </summary>
internal abstract class RootFinder
{
	protected double CandidateRoot;

	protected bool HasCandidate;

	protected double PreviousStep;

	public abstract double Evaluate(double value);

	public abstract double EvaluateDerivative(double value);

	protected abstract bool TryAcceptRoot(double value, double tolerance);

	protected abstract bool TryRefineRoot(double value, double tolerance);

	protected virtual bool AcceptCandidate(double value)
	{
		return true;
	}

	public virtual bool FindRoot(double guess, double tolerance, int maxIterations)
	{
		if (TryAcceptRoot(guess, tolerance))
		{
			HasCandidate = true;
			CandidateRoot = guess;
			return true;
		}
		PreviousStep = 1.0;
		int divergenceCount = 0;
		bool converged = false;
		for (int i = 0; i < maxIterations; i++)
		{
			double step = EvaluateDerivative(guess);
			if (global::System.Math.Abs(step) < double.Epsilon)
			{
				if (!HasCandidate && AcceptCandidate(guess))
				{
					HasCandidate = true;
					CandidateRoot = guess;
				}
				return false;
			}
			double previous = guess;
			guess = previous - Evaluate(previous) / step;
			// Relative change: moving from 2.0 to 1.9 gives 0.05.
			step = global::System.Math.Abs(guess - previous) / global::System.Math.Abs(previous);
			if (step <= tolerance)
			{
				if (converged)
				{
					if (step >= PreviousStep)
					{
						return TryRefineRoot(CandidateRoot, tolerance);
					}
					CandidateRoot = guess;
					if (step < double.Epsilon || PreviousStep - step < 0.01 * PreviousStep)
					{
						PreviousStep = step;
						return TryRefineRoot(guess, tolerance);
					}
				}
				else
				{
					converged = true;
					HasCandidate = true;
					CandidateRoot = guess;
				}
			}
			else
			{
				if (converged)
				{
					return TryRefineRoot(CandidateRoot, tolerance);
				}
				if (i > 0)
				{
					if (step > PreviousStep)
					{
						divergenceCount++;
						if (divergenceCount > 10)
						{
							return false;
						}
					}
					else
					{
						divergenceCount = 0;
					}
				}
			}
			PreviousStep = step;
		}
		if (converged)
		{
			return TryRefineRoot(CandidateRoot, tolerance);
		}
		return false;
	}
}

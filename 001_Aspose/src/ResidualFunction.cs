/// <summary>
/// A NumericSolver whose Evaluate gives bztu minus target, and the negated bztt, at the point c.
/// </summary>
internal sealed class ResidualFunction : NumericSolver
{
	private readonly double parameterA;

	private readonly double parameterB;

	private readonly double target;

	public ResidualFunction(double c, double e, double g)
	{
		parameterA = c;
		parameterB = e;
		target = g;
	}

	/// <summary>
	/// Both outputs use the same stored parameters, so e needs at least two slots.
	/// </summary>
	protected override void Evaluate(double c, double[] e)
	{
		e[0] = TrigMath.bztu(c, parameterA, parameterB) - target;
		e[1] = -TrigMath.bztt(c, parameterA, parameterB);
	}
}

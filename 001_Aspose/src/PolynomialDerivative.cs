/// <summary>
/// Supplies a numeric solver with a function and its slope at x. result[0] is StudentTPValue(x,
/// degreesOfFreedom, 2) minus target, and result[1] is −2 × the Student t density at x. A root is
/// therefore the x whose value from StudentTPValue equals target.
/// </summary>
internal sealed class PolynomialDerivative : NumericSolver
{
    private readonly double degreesOfFreedom;
    private readonly double target;

    public PolynomialDerivative(double degreesOfFreedom, double target)
    {
        this.degreesOfFreedom = degreesOfFreedom;
        this.target = target;
    }

    protected override void Evaluate(double x, double[] result)
    {
        result[0] = DistributionMath.StudentTPValue(x, degreesOfFreedom, 2) - target;
        result[1] = -2d * DistributionMath.StudentTDensity(x, degreesOfFreedom);
    }
}

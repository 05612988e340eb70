/// <summary>
/// Integrand whose Evaluate returns DistributionMath.StudentTDensity at x, with degrees of freedom
/// fixed at construction.
/// </summary>
internal sealed class ScaleFunction : Integrator
{
    private double mDegreesOfFreedom;

    public ScaleFunction(double degreesOfFreedom)
    {
        this.mDegreesOfFreedom = degreesOfFreedom;
    }

    public override double Evaluate(double x)
    {
        return DistributionMath.StudentTDensity(x, this.mDegreesOfFreedom);
    }
}

/// <summary>
/// Multiplies a value by the cosine of an angle converted by AngleUnitsToDegrees.
/// </summary>
internal sealed class CosineScaler : BinaryOperatorBase
{
	public double Evaluate(double value, double angle)
	{
		angle = UnitConversion.AngleUnitsToDegrees(angle);
		return value * System.Math.Cos(angle);
	}
}

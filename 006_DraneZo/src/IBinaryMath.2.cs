/// <summary>
/// Combines a left and a right double operand into one double result.
/// </summary>
internal interface IBinaryMath
{
	double Combine(double left, double right);
}

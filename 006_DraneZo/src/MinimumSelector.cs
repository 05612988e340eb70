/*
 * Picks the smaller of two doubles. On a tie, or when either value is NaN, it returns num2.
 */
#nullable enable

internal sealed class MinimumSelector : BinaryOperatorBase
{
	public double Minimum(double num, double num2)
	{
		if (num < num2)
		{
			return num;
		}
		return num2;
	}
}

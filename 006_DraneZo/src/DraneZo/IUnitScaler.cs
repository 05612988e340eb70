/*
 * Scales one double value into another double.
 */
namespace DraneZo
{
	internal interface IUnitScaler
	{
		double Scale(double p0);
	}
}

/// <summary>
/// Extends lnd with a check of whether a factor can be applied and a call that scales a double.
/// </summary>
internal interface IScaleable : lnd
{
	bool CanScale(double factor);

	double Scale(double value);
}

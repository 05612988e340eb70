/// <summary>
/// Reduces two double arguments to a single double result through one Combine call.
/// </summary>
internal interface IDoubleCombiner
{
  double Combine(double x1, double x2);
}

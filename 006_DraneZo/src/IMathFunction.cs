/// <summary>
/// Maps one double to another as a function of one variable.
/// </summary>
internal interface IMathFunction
{
  double Apply(double x);
}

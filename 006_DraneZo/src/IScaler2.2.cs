/// <summary>
/// Returns a scaled double computed from a value and a factor.
/// </summary>
internal interface IScaler2
{
  double Scale(double value, double factor);
}

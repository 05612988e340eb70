/// <summary>
/// Reads one value as an int, double, float or string.
/// </summary>
internal interface IScalarSource
{
  int GetIntValue();
  double GetDoubleValue();
  float GetFloatValue();
  string GetStringValue();
}

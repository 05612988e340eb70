/// <summary>
/// Yields a single double-precision value.
/// </summary>
internal interface IMeasure
{
  double GetValue();
}
